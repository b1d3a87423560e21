/*
 * Drives the height gauge each frame on levels that are not construction levels. In normal levels
 * the fill's vertical scale eases toward the tallest tower's share of the floor limit. The arrow
 * and counter ride on the top edge of the fill. In survival the fill and background are hidden and
 * only the counter updates. Both modes publish the combined piece count of the two towers in
 * numBlocksToSave.
 */
using UnityEngine;

public class Termometro : MonoBehaviour
{
    public PackedSprite spriteTermometro;
    public PackedSprite spriteBG;
    public PackedSprite spriteFill;
    public static int numBlocksToSave;
    public GameObject seta;
    public SpriteText txtNumber;
    private float porcentagem;

    void Start()
    {
        // The fill starts empty, and Update grows it from zero.
        spriteFill.transform.localScale = new Vector3(1f, 0f, 1f);

        if (LevelManager.Instance().isSurvival)
        {
            spriteBG.gameObject.SetActive(false);
            spriteFill.gameObject.SetActive(false);

            spriteTermometro.PlayAnim("survival");
        }
        else
        {
            txtNumber.alignment = SpriteText.Alignment_Type.Left;
            txtNumber.SetAnchor(SpriteText.Anchor_Pos.Middle_Left);

            spriteTermometro.PlayAnim("normal");
        }
    }

    void Update()
    {
        if (LevelManager.Instance().constructionType != CONSTRUCTION_TYPE.CONSTRUCTION)
        {
            if (!LevelManager.Instance().isSurvival)
            {
                if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE)
                {
                    // This is the tallest tower's pieces over maxNumberOfFloors + 1. For example,
                    // 5 pieces with a limit of 9 gives 0.5.
                    porcentagem = (HeightManager.numPiecesHighTower * 1f) / (LevelManager.Instance().maxNumberOfFloors + 1);
                    txtNumber.renderer.enabled = (porcentagem > 0);
                    seta.renderer.enabled = (porcentagem > 0);
                }
                else if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE_DUAL)
                {
                    porcentagem = (HeightManager.numPiecesHighTower * 1f) / (LevelManager.Instance().maxNumberOfFloors + 1);
                    txtNumber.renderer.enabled = (porcentagem >= 0);
                    seta.renderer.enabled = (porcentagem >= 0);
                }

                // Above 95% the easing doubles. The lerp factor becomes 3 or 6 times deltaTime, so
                // at 60 fps the fill closes about 5% or 10% of the remaining gap per frame.
                float velocidade = porcentagem > 0.95f ? 2f : 1f;
                float newy = Mathf.Lerp(spriteFill.transform.localScale.y, porcentagem, (velocidade * Time.deltaTime) * 3);

                // Once the fill is nearly full, the whole gauge is moved far out of view while
                // Update keeps running.
                if (newy > 0.999)
                {
                    transform.position = new Vector3(10000, 10000, 10000);
                }

                spriteFill.transform.localScale = new Vector3(1, newy, 1);

                txtNumber.renderer.enabled = (porcentagem > 0);
                seta.renderer.enabled = (porcentagem > 0);

                // Arrow and counter sit at the top of the fill, which is its local y plus its
                // height times the current scale.
                seta.transform.localPosition = new Vector3(6.5f, spriteFill.transform.localPosition.y + spriteFill.height * newy, 0);
                txtNumber.transform.localPosition = new Vector3(9, spriteFill.transform.localPosition.y + spriteFill.height * newy, -400);
                // The counter shows pieces from both towers combined, not the height ratio.
                txtNumber.Text = (HeightManager.numOfPieces[0] + HeightManager.numOfPieces[1]).ToString();
                Termometro.numBlocksToSave = HeightManager.numOfPieces[0] + HeightManager.numOfPieces[1];
            }
            else
            {
                seta.renderer.enabled = false;
                Termometro.numBlocksToSave = HeightManager.numOfPieces[0] + HeightManager.numOfPieces[1];
                txtNumber.Text = (HeightManager.numOfPieces[0] + HeightManager.numOfPieces[1]).ToString();
            }
        }
    }
}

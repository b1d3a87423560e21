/*
 * Shows each character's total star count from the save in its own label at start. faraoStar reads
 * ZATHAR and evilStar reads HASKEN.
 */
using UnityEngine;

public class StarQuantCharController : MonoBehaviour {
	public SpriteText totoStar;
	public SpriteText faraoStar;
	public SpriteText evilStar;
	public SpriteText sgtStar;
	public SpriteText ttxStar;
	
    void Start () {
		totoStar.Text = Save.Instance().GetTotalNumStars(ECharacters.TOTO).ToString();
		faraoStar.Text = Save.Instance().GetTotalNumStars(ECharacters.ZATHAR).ToString();
		evilStar.Text = Save.Instance().GetTotalNumStars(ECharacters.HASKEN).ToString();
		sgtStar.Text = Save.Instance().GetTotalNumStars(ECharacters.SGT).ToString();
		ttxStar.Text = Save.Instance().GetTotalNumStars(ECharacters.TTX).ToString();
    }
}

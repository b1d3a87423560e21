using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SliceRope : MonoBehaviour
{

    /// <summary>
    /// tempo exigido para cortar as cordas.
    /// </summary>
    public float time;

    /// <summary>
    /// gameobject criado, que fica visualmente seccionado na tela.
    /// </summary>
    public GameObject pontilhado;
    /// <summary>
    /// gameobject que faz a corda balançar.
    /// </summary>
    public GameObject localGrudar;
    int cordaN, cordaDesgrudar;
    string cordaCortadaNome = string.Empty;
    bool cortou;
    /// <summary>
    /// GameObject pintado.
    /// </summary>
    public GameObject drawLine;
    List<GameObject> cordaSobrando;

    bool apagouCorda;

    public string nomeCorda;

    public float initZ = 5;
    // Use this for initialization
    void Start()
    {
        cordaSobrando = new List<GameObject>();
        // The rope starts tilted to initZ, then swings between +initZ and -initZ with a sine ease,
        // each leg taking time seconds.
        gameObject.transform.localEulerAngles = new Vector3(gameObject.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, initZ);

        Hashtable hash = new Hashtable();
        hash["z"] = -initZ;
        hash["time"] = time;
        hash["looptype"] = iTween.LoopType.pingPong;
        hash["easetype"] = iTween.EaseType.easeInOutSine;
        iTween.RotateTo(gameObject, hash);

        // The handler is removed in OnDestroy so it does not outlive this object.
        TouchManager.Instance().OnHold += OnHold;
    }

    void OnHold(int fingerID, RaycastHit[] hits)
    {
        if (!PauseManager.Instance().isPaused)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                // Only the first hit tagged "corda" on this rope is cut per hold event.
                if (hits[i].collider.gameObject.tag == "corda" && hits[i].collider.transform.parent == GameObject.Find(nomeCorda).transform)
                {
                    this.Corta(hits[i].collider.gameObject);
                    break;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (cortou)
        {
            // After the cut, the falling part is held at x = 0.
            localGrudar.transform.position = new Vector3(0, localGrudar.transform.position.y, localGrudar.transform.position.z);
        }

        // The leftover rope is removed once, on the first frame Joggle reports a collision.
        if (Joggle.Instance().colidiu && !apagouCorda)
        {
            ApagaCorda();
            apagouCorda = true;
        }
    }


    /// <summary>
    /// ApagaCorda é para limpar a corda cortada
    /// </summary>
    public void ApagaCorda()
    {
        for (int i = 0; i < cordaSobrando.Count; i++)
        {
            Destroy(cordaSobrando[i]);
        }
        cordaSobrando.Clear();
    }

    /// <summary>
    /// Corta a corda.
    /// </summary>
    /// <param name="other"></param>
    public void Corta(GameObject other)
    {
        // A rope can be cut only once, because later holds are ignored.
        if (!cortou)
        {
            cortou = true;
            cordaCortadaNome = other.gameObject.name;
            Destroy(other);
            CortaCorda();
            if (pontilhado != null)
            {
                Destroy(pontilhado);
            }
            iTween.Stop(gameObject);
            SoundManager.StopBGM("BalancaCorda05");
        }
    }

    /// <summary>
    /// Metodo que analise qual corda o player foi.
    /// </summary>
    void CortaCorda()
    {
        // Segment names are "Corda" followed by a number. Cutting "Corda7" gives 7, and the loop
        // then moves Corda6 down to Corda1 onto localGrudar.
        cordaN = MathUtils.ParseInt(cordaCortadaNome.Substring("Corda".Length));
        cordaDesgrudar = cordaN;
        if (localGrudar.rigidbody != null)
        {
            localGrudar.rigidbody.useGravity = true;
        }
        // This disables the drawn line's collider so it cannot be cut again.
        drawLine.GetComponent<BoxCollider>().enabled = false;
        for (int i = 0; i < cordaN - 1; i++)
        {
            cordaDesgrudar--;
            GameObject corda = GameObject.Find(nomeCorda).transform.Find("Corda" + cordaDesgrudar).gameObject;


            if (corda != null)
            {
                SoundManager.PlaySFX("CorteCorda01");
                corda.transform.parent = localGrudar.transform;
                cordaSobrando.Add(corda);
                if (corda.GetComponent<BoxCollider>() != null)
                {
                    corda.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        cordaCortadaNome = string.Empty;
    }
    void OnDestroy()
    {
        TouchManager.Instance().OnHold -= OnHold;
    }
}

/*
 * A wind sprite loaded from resources that slides in one direction each physics step and slowly
 * fades out.
 */
using UnityEngine;

public class Wind : MonoBehaviour
{
    public static Wind Create(float windForce)
    {
        GameObject wind = Instantiate(Resources.Load("Wind")) as GameObject;

        float scaleX = Mathf.Abs(wind.transform.localScale.x);

        // The x scale takes the opposite sign of the force. For example, force 3 with base scale 2
        // gives x -2. A zero force computes 0/0, which is NaN.
        wind.transform.localScale = new Vector3((-1 * windForce / Mathf.Abs(windForce)) * scaleX, 1 * scaleX, 1 * scaleX);
        return wind.AddComponent<Wind>();
    }

    void FixedUpdate()
    {
        Move();
        ChangeAlpha();
    }

    void Move()
    {
        // A positive x scale (negative force) moves -0.5 per step and a negative one moves +0.5,
        // so the sprite travels along the force.
        if (transform.localScale.x > 0)
        {
            transform.Translate(-0.5f, 0, 0);
        }
        else
        {
            transform.Translate(0.5f, 0, 0);
        }
    }

    void ChangeAlpha()
    {
        Color color = renderer.material.color;
        // Each step alpha moves 0.5·fixedDeltaTime/6 of the way to zero. With 0.02 s steps that is
        // about 0.17%.
        color.a = Mathf.Lerp(color.a, 0f, 0.5f * Time.fixedDeltaTime / 6);

        renderer.material.color = color;
    }
}

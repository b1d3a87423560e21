/*
 * Counts active time and, after time seconds, either parks a pooled object deactivated under
 * ObjectPool or destroys it.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour {

	public float time = 1;
	private float elapsedTime;

	void Update () {
        if (this.gameObject.activeSelf)
        {
            elapsedTime += Time.deltaTime;

            if (elapsedTime >= time)
            {
                // Reset first so a pooled object gets the full delay again when reused.
                elapsedTime = 0;
                if (this.gameObject.tag == "ObjectPool")
                {
                    this.gameObject.transform.parent = ObjectPool.Instance().transform;
                    this.gameObject.transform.localPosition = Vector3.zero;
                    this.gameObject.SetActive(false);
                }
                else
                    Destroy(this.gameObject);
            }
        }
	}
}

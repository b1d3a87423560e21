using UnityEngine;

/// <summary>
/// Steps the sprite up to frame 8, then shows slice and blinks both. After the third fade to zero,
/// slice is destroyed and the blinking stops.
/// </summary>
public class BlinkPoints : MonoBehaviour {

	public GameObject slice;

	private Color c;
	private Color s;
	private PackedSprite ps;
	private bool up;
	private bool blink;
	private int toDestroy;

	//tempo para chamar a animação de pontos
	private float timeToChanceAnimation = 0;

	private float alpha = 1;

	// Use this for initialization
	void Start () {
		ps = GetComponent<PackedSprite>();

		alpha = 1;

		c = renderer.material.color;
		s = slice.renderer.material.color;

		c.a = alpha;
		s.a = alpha;
		
		renderer.material.color = c;
		slice.renderer.material.color = s;
		
		slice.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

		if(blink){
			if(up){
				BlinkUp();
			}else{
				BlinkDown();
			}
		}else{
			timeToChanceAnimation += Time.deltaTime;

			// Each frame step waits 0.2 s; starting from 0, reaching 8 takes 1.6 s.
			if(timeToChanceAnimation >= .2f){

				if(ps.defaultAnim < 8){
					ps.defaultAnim += 1;
					ps.PlayAnim(ps.defaultAnim);
				}else{
					slice.renderer.enabled = true;
					blink = true;
				}
				timeToChanceAnimation = 0;
			}
		}

		if(toDestroy == 3){
			DestroySlice();
		}
		
	}

	private void BlinkDown(){
		// Alpha falls by 1 per second, so one fade takes about a second and a full blink about
		// two.
		alpha -= Time.deltaTime;
		c.a = alpha;
		s.a = alpha;
		
		renderer.material.color = c;
		slice.renderer.material.color = s;

		if(alpha <= 0){
			up = true;
			// Counts completed fades. The third one triggers DestroySlice in Update.
			toDestroy ++;
		}
	}

	private void BlinkUp(){
		alpha += Time.deltaTime;
		c.a = alpha;
		s.a = alpha;
		
		renderer.material.color = c;
		slice.renderer.material.color = s;

		if(alpha >= 1){
			up = false;
		}
	}

	private void DestroySlice(){
		Destroy(slice);
		enabled = false;
	}
}

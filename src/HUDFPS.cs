/*
 * Shows frames per second on a tk2d text mesh. It averages the per-frame rate over each
 * updateInterval window, then colours the reading red below 10, yellow below 30 and green
 * otherwise.
 */
using UnityEngine;
 
public class HUDFPS : MonoBehaviour 
{
    public float updateInterval = 0.5f;

	
    private float accum   = 0f;
    private int   frames  = 0;
    private float timeleft= 0;
	
	private tk2dTextMesh _text;
	
	private void Awake()
	{
		// With a target of 24, a reading at the target falls in the yellow band.
		Application.targetFrameRate = 24;
		_text = GetComponent<tk2dTextMesh>();
	}
	
	private void Start()
	{
		timeleft = updateInterval;  
	}
	
    private void Update() 
    {
		timeleft -= Time.deltaTime;
		// Adds up the per-frame rate so that dividing by frames gives the mean; for example, 12
		// frames at 24 fps add up to 288, and 288 / 12 = 24.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps  = accum/frames;
			string format = System.String.Format("FPS : {0:F2}",fps);
			_text.text = format; 
			
			if(fps < 10)
			{
				_text.color = Color.red;
			}
			else if(fps < 30)
			{
				_text.color = Color.yellow;
			}
			else
			{
				_text.color = Color.green;
			}
			
			
			
			timeleft = updateInterval;
			accum    = 0f;
			frames   = 0;

			_text.Commit();

		}
	
    }
}

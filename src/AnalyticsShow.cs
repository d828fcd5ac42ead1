/*
 * Singleton that shows a string over a frame for five seconds: ShowData sets the frame alpha to
 * 100/255 and the text, and ResetView later sets alpha 0 and empties the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnalyticsShow : MonoBehaviour {

    public Image frame;
    public Text text;
    static AnalyticsShow _instance;
    public static AnalyticsShow Instance { get { return _instance; } }

    // Use this for initialization
    void Awake () {
        _instance = this;
    }

    void OnEnable()
    {
        ResetView();
    }

    void ResetView()
    {
        frame.color = new Color(17.0f / 255.0f, 13.0f / 255.0f, 1.0f, 0.0f );
        text.text = string.Empty;
    }

	public void ShowData(string data)
    {
        frame.color = new Color(17.0f / 255.0f, 13.0f / 255.0f, 1.0f, 100.0f / 255.0f);
        text.text = data;
        // Invoke finds ResetView by name, so renaming it breaks the reset. Each call schedules its
        // own reset, so an earlier call's timer also clears a later message.
        Invoke("ResetView", 5.0f);
    }
}

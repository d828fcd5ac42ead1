/*
 * Draws a two-point LineRenderer between two transforms, refreshing both ends every Update. It
 * tints the line and its _GlowColor shader property according to line tension.
 */
using UnityEngine;

public class FishingLineSegment : MonoBehaviour {

    public Transform _startLine;
    public Transform _endLine;
    LineRenderer _lr;
    Color _color;
    Color _releaseColor = new Color(1, 0, 0, 1);
    Color _normalColor = new Color(1, 1, 1, 1);
    Color _breakColor = new Color(1, 0, 0, 1);

    void Awake()
    {
        // A LineRenderer must be on this same object, since every other method uses it.
        _lr = GetComponent<LineRenderer>();
    }

    void Start ()
    {
        _lr.SetPosition(0, _startLine.position);
        _color = _normalColor;
        _lr.GetComponent<Renderer>().material.SetColor("_GlowColor", _color);
    }

    public void ShowLine ()
    {
        _lr.enabled = true;
        _color = _normalColor;
        _lr.GetComponent<Renderer>().material.SetColor("_GlowColor", _color);
    }

    public void HideLine ()
    {
        _lr.enabled = false;
    }

    public void SetLineColor (float range = 0.5f)
    {
        _color = Color.Lerp(_releaseColor, _breakColor, range);
        // The argument is shifted by 0.5 and the colour is chosen from that. Traced: 0 becomes 0.5
        // and gives white; -0.5 becomes 0 and gives the release colour; the default 0.5 becomes
        // 1.0 and gives the break colour.
        range += 0.5f;
        if (range < 0.07f)
        {
            _color = Color.Lerp(_releaseColor, _normalColor, range * 2);
        }
        else if (range > 0.97f)
        {
            _color = Color.Lerp(_normalColor, _breakColor, ( range - 0.5f ) * 2);
        }
        else
        {
            _color = _normalColor;
        }
        // The same colour goes to both ends of the line and to the material's _GlowColor.
        _lr.SetColors(_color, _color);
        _lr.GetComponent<Renderer>().material.SetColor("_GlowColor", _color);
    }

    void Update ()
    {
        _lr.SetPosition(1, _endLine.position);
        _lr.SetPosition(0, _startLine.position);
    }
}

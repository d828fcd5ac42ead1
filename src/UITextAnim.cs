/*
 * Holds a UI text and an animator. SetText sets only the string and ignores the size and type
 * arguments, and EndTextAnimation returns this component to the object pool via Recycle. Awake
 * replaces any Animator set in the inspector with the one on this object.
 */
using UnityEngine;

public class UITextAnim : MonoBehaviour {
    public Animator _anim;
    float _alpha = 1f;
    private Color _tColor;
    public UnityEngine.UI.Text _text;

    public UnityEngine.UI.Image _effect;
    
    void Awake()
    {
        _anim = this.GetComponent<Animator>();
    }

    private void setTextFoDamage()
    {
        // Shifts x by a random amount between -0.5 and 0.5, leaving y and z as they were.
        this.transform.position = new Vector3(this.transform.position.x + UnityEngine.Random.Range(-0.5f, 0.5f),
                    this.transform.position.y, 
                    this.transform.position.z);
    }


    public void SetText(string sText, int tSize, UIManager.TextType tType)
    {
        _text.text = sText;
    }

    public void EndTextAnimation()
    {
        ObjectPoolExtensions.Recycle(this);
    }
}

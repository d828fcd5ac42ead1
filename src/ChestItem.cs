/*
 * Chest that, once chosen, shakes for 1.5 s, stops, shows its "_open" sprite 0.5 s later and after
 * another 0.5 s shows a popup while restoring the "_closed" sprite; the popup's close button hides
 * it again.
 */
using UnityEngine;

public class ChestItem : MonoBehaviour
{
    private tk2dSprite sprite;
    private MoveByObject shake;
    private string myName;
    public GameObject popUp;
    private tk2dUIItem closeButton;

    private void Awake()
    {
        sprite = GetComponent<tk2dSprite>();
        shake = GetComponent<MoveByObject>();
        closeButton = popUp.GetComponent<tk2dUIItem>();
        // The shake component is toggled rather than set, so OnItemChoosen and OpenChest each flip
        // it relative to this first flip.
        shake.enabled = !shake.enabled;
        myName = name;
    }

    private void OnEnable()
    {
        // closeButton is fetched in Awake, which runs before OnEnable; the handler is removed in
        // OnDisable so repeated enables do not add it twice.
        closeButton.OnReleaseUIItem += ClosePopUpWindow;
    }

    private void OnDisable()
    {
        closeButton.OnReleaseUIItem -= ClosePopUpWindow;
    }

    public void OnItemChoosen()
    {
        shake.enabled = !shake.enabled;
        Invoke("OpenChest", 1.5f);
    }

    private void OpenChest()
    {
        shake.enabled = !shake.enabled;
        Invoke("ChangeSprite", 0.5f);
    }

    private void ChangeSprite()
    {
        sprite.SetSprite(name + "_open");
        Invoke("ShowPopUp", 0.5f);
    }

    private void ShowPopUp()
    {
        popUp.SetActive(true);
        sprite.SetSprite(name + "_closed");
    }

    private void ClosePopUpWindow(tk2dUIItem item)
    {
        popUp.SetActive(false);
    }
}

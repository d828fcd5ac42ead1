/*
 * Plays and resumes the boat-upgrade sequence, and the upgrade's state is kept in BoatInventory.
 * StartAnimation stores the start time in seconds and chains iTween callbacks from box to wrench
 * to blocks to timer. The timer coroutine counts the level's upgrade time down to zero and then
 * calls FinishingUpgrade, which clears the flag and tells BoatManager. EnableManual reopens the
 * view. It either resumes the countdown with the time that is left or finishes at once if the time
 * has already passed.
 */
using System.Collections;
using UnityEngine;

public class BoatUpgradeAnimation : MonoBehaviour
{
    public GameObject box;
    public GameObject block1;
    public GameObject block2;
    public GameObject wrench;
    public GameObject sparkling;
    public tk2dTextMesh timer;

    private bool isGoing;
    public Vector3 boxInitPos;

    public void EnableManual()
    {
        // Refresh puts the box back at its fixed local position first, so boxInitPos records that
        // fixed position and not wherever an earlier tween left the box.
        Refresh();
        boxInitPos = box.transform.localPosition;
        Debug.Log("Box init position " + boxInitPos);
        sparkling.SetActive(false);
        CheckOnUpgrade();
    }

    void Refresh()
    {
        box.SetActive(false);
        box.transform.localPosition = new Vector3(-3.26f, -1.24f, -0.04f);
        block1.SetActive(false);
        block2.SetActive(false);
        wrench.SetActive(false);
        timer.gameObject.SetActive(false);
    }

    void CheckOnUpgrade()
    {
        // The flag in BoatInventory is read again here, so an upgrade started in an earlier
        // session is picked up when the view reopens.
        isGoing = BoatInventory.Instance.onUpgrade;
        Debug.Log("Boat upgrade is going " + isGoing);
        if (!isGoing)
            return;

        double before = BoatInventory.Instance.startTime;
        // Times are kept as seconds since a fixed reference date. StartAnimation computes them the
        // same way, so the two values can be subtracted.
        var now = System.DateTime.Now.Subtract(new System.DateTime(2015, 1, 1, 0, 0, 0));
        double currentEpochTime = now.TotalSeconds;

        int upgradeTime = BoatModel.Instance.GetBoatLevelData(BoatInventory.Instance.items.boatLevel).time;

        Debug.Log("Time has passed since start " + (currentEpochTime - before));
        // Example: start 1000, now 1030.7 and upgradeTime 60 give (int)1030 − 1000 = 30, which is
        // below 60. The countdown then resumes with 60 − 30.7 = 29.3, which the coroutine receives
        // as 29.
        if (((int)currentEpochTime - before) < upgradeTime)
        {
            ContinueAnimation(upgradeTime - (currentEpochTime - before));
        }
        else
        {
            FinishingUpgrade();
        }

    }

    void ContinueAnimation(double time)
    {
        box.SetActive(true);
        block1.SetActive(true);
        block2.SetActive(true);
        wrench.SetActive(true);
        timer.gameObject.SetActive(true);
        // The coroutine is started by its name, which lets FinishingUpgrade stop it by that same
        // name.
        StartCoroutine("UpdateTimer", (int)time);
    }

    void SetIsGoing(bool set)
    {
        isGoing = set;
        // The flag is written both locally and into BoatInventory, so IsGoing and the saved state
        // agree.
        BoatInventory.Instance.onUpgrade = set;
    }

    public void StartAnimation()
    {
        SetIsGoing(true);

        sparkling.SetActive(false);

        var now = System.DateTime.Now.Subtract(new System.DateTime(2015, 1, 1, 0, 0, 0));
        BoatInventory.Instance.startTime = now.TotalSeconds;

        Debug.Log("Save time " + BoatInventory.Instance.startTime);

        Debug.Log("Start Animation");
        AnimateBox();
    }

    void AnimateBox()
    {
        box.SetActive(true);
        // MoveFrom slides the box in from local x −11.23 to where it currently sits. The
        // oncomplete handler is looked up by method name on this object, so renaming AnimateWrench
        // would break the chain.
        iTween.MoveFrom(box, iTween.Hash("x", -11.23f,
                                          "islocal", true,
                                          "time", 1f,
                                          "oncomplete", "AnimateWrench",
                                          "oncompletetarget", this.gameObject));
    }

    void AnimateWrench()
    {
        wrench.SetActive(true);
        AnimateBlock();
    }

    void AnimateBlock()
    {
        block1.SetActive(true);
        block2.SetActive(true);
        // Only block2's tween carries the callback. Both take 0.5 s, so the timer starts once both
        // blocks have landed.
        iTween.MoveFrom(block1, iTween.Hash("y", 6.13f,
                                            "islocal", true,
                                            "time", 0.5f));
        iTween.MoveFrom(block2, iTween.Hash("y", 6.13f,
                                            "islocal", true,
                                            "time", 0.5f,
                                            "oncomplete", "AnimateTimer",
                                            "oncompletetarget", this.gameObject));
    }

    void AnimateTimer()
    {
        int time = BoatModel.Instance.GetBoatLevelData(BoatInventory.Instance.items.boatLevel).time;
        timer.gameObject.SetActive(true);
        StartCoroutine("UpdateTimer", time);
        Debug.Log("This is animate timer and ready to run coroutine");
    }

    IEnumerator UpdateTimer(int time)
    {
        // The loop runs from time down to 0 inclusive, so it ticks time + 1 times at one second
        // each.
        for (int i = time; i >= 0; i--)
        {
            Debug.Log("Now updating timer " + time);
            // Each part is zero-padded to two digits. For example, i = 125 gives 2 and 5, which
            // shows as "02:05".
            string minute = (i / 60).ToString();
            string seconds = (i % 60).ToString();

            if (minute.Length == 1)
                minute = "0" + minute;

            if (seconds.Length == 1)
                seconds = "0" + seconds;

            timer.text = minute + ":" + seconds;
            yield return new WaitForSeconds(1f);
        }
        Debug.Log("Has finished upgrading");
        iTween.MoveTo(box, iTween.Hash(
                                            "x", 7f,
                                            "islocal", true,
                                            "time", 0.5f));
        FinishingUpgrade();
    }

    public void FinishingUpgrade()
    {
        // Stopping the coroutine here ends an active countdown when the finish comes from
        // CheckOnUpgrade and not from the coroutine's own end.
        StopCoroutine("UpdateTimer");
        SetIsGoing(false);
        Refresh();
        sparkling.SetActive(true);
        iTween.ScaleTo(sparkling, iTween.Hash(
                                                "x", 1.5,
                                                "y", 1.5,
                                                "time", 0.5f,
                                                "looptype", iTween.LoopType.loop,
                                                "easetype", iTween.EaseType.easeOutCubic));
        BoatManager.Instance.FinishingUpgrade();
    }

    void CompleteSparkling()
    {
        sparkling.SetActive(false);
        this.gameObject.SetActive(false);
    }

    public bool IsGoing
    {
        get { return isGoing; }
    }
}

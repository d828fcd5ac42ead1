/*
 * Shows a base rod's level bar and animates it filling across one or more levels as experience is
 * added. SetBaseRod loads the rod and its experience, and SetPredictedLevel records the target
 * level. Animate splits the gained experience into one segment per level from currentLevel to
 * nextLevel, and BeginAnimation plays those segments in a coroutine. Animate therefore needs
 * SetBaseRod and a nonzero SetPredictedLevel first, and BeginAnimation needs Animate. When the run
 * ends, the enhance screen's inventory is refreshed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RodLevelAnimation : MonoBehaviour
{
    public RectTransform barLevel;
    public Text baseLevel;
    public Text calculateLevel;
    private InventoryRodData.InventoryRod baseRod;
    public RodsInventoryShow inventoryShow;
    public GameObject arrow;
    public GameObject maxSign;
    public ParticleSystem particle1;
    public ParticleSystem particle2;

    private List<ExpClass> Exps;
    private float currentExp;
    private float initWidth;
    private int currentLevel;
    private int nextLevel;
    private int animCount;

    /// <summary>
    /// Seconds a full bar takes to fill. Intermediate levels use 0.5 and the final level uses 1,
    /// which StartAnimation sets per segment.
    /// </summary>
    private float speedAnimation = 0.5f;

    public Text textExp;
    public Text rodLevel;

    void Awake()
    {
        // The width at wake is taken as the full bar, before any rendering shrinks it.
        initWidth = barLevel.sizeDelta.x;
    }

    void OnEnable()
    {
        Refresh();
        SetPredictedLevel(0);
    }

    public void SetBaseRod(int id)
    {
        baseRod = InventoryRodData.Instance.GetInventoryRod(id);
        currentExp = InventoryRodData.Instance.GetExpByLevel(id);
        Render(baseRod);
    }

    public void Refresh()
    {
        RenderLevelBar(0f, 0);
        RenderCurrentLevel(0);
        particle1.gameObject.SetActive(false);
        particle2.gameObject.SetActive(false);
    }

    private void Render(InventoryRodData.InventoryRod rod)
    {
        // The bar width is initWidth times the fraction, so 0.25 fills a quarter. The max sign
        // follows IsMax for this inventory id.
        RenderLevelBar(rod.percentExp, rod.inventId);
        RenderCurrentLevel(rod.level);
    }

    private void RenderLevelBar(float percent, int id)
    {
        barLevel.sizeDelta = new Vector2(initWidth * percent, barLevel.sizeDelta.y);

        if (InventoryRodData.Instance.IsMax(id))
        {
            maxSign.SetActive(true);
        }
        else
        {
            maxSign.SetActive(false);
        }
    }

    private void RenderCurrentLevel(int level)
    {
        // Level 0 clears the text and leaves currentLevel as it was.
        if (level == 0)
        {
            baseLevel.text = string.Empty;
        }
        else
        {
            baseLevel.text = level.ToString();
            currentLevel = level;
        }
    }

    public void SetPredictedLevel(int num)
    {
        // Zero hides the arrow and text and leaves nextLevel unchanged.
        if (num == 0)
        {
            arrow.SetActive(false);
            calculateLevel.text = string.Empty;
        }
        else
        {
            arrow.SetActive(true);
            calculateLevel.text = num.ToString();
            nextLevel = num;
        }
    }

    public void Animate(float exp)
    {
        // Example: currentLevel 2, nextLevel 3, currentExp 40, gain 100, with levels 2 and 3
        // needing 100 and 150. That gives two segments. The first runs from 40 to 100 of 100 and
        // adds 60 to totalExp. The last runs from 0 to 100 - 60 = 40 of 150.
        animCount = nextLevel - currentLevel + 1;

        Exps = new List<ExpClass>();

        float totalExp = 0f;

        for (int i = 0; i < animCount; i++)
        {
            RodModel.RodLevel data = RodModel.Instance.GetRodLevelData(baseRod.rodId, currentLevel + i);
            float startEXp = 0;
            float endExp = data.exp;
            if (i == animCount - 1)
            {
                // With a single segment this becomes gain plus currentExp; for example, 40 + 30 =
                // 70. The clamp below caps the end at the level's requirement.
                endExp = exp - totalExp + (i == 0 ? currentExp : 0f);
            }

            if (i == 0)
            {
                startEXp = currentExp;
                totalExp += data.exp - currentExp;
            }
            else
            {
                totalExp += data.exp;
            }

            Exps.Add(new ExpClass(startEXp, Mathf.Clamp(endExp, 0f, data.exp), data.exp, data.level));

            Debug.Log("Total exp for this level " + Exps[i].level + " , start " + startEXp + " , end " + endExp);
            Debug.Log("Total amount is " + totalExp);
        }
    }

    public void BeginAnimation()
    {
        StartCoroutine(StartAnimation());
    }

    private IEnumerator StartAnimation()
    {
        int i = 0;
        Vector2 size = barLevel.sizeDelta;
        size.x = 0f;

        // The timer starts at the fraction already earned times the speed. For the segment 40 to
        // 100 of 100 at speed 0.5, it starts at 0.2 and fills until 0.5.
        int startExp = (int)Exps[i].startExp;
        int expLeft = (int)Exps[i].expReq - (int)Exps[i].startExp;
        float timer = 0f + ((float)startExp / Exps[i].expReq);
        Debug.Log("Timer now is " + timer + " baba " + timer + " , speed " + speedAnimation + " , expreq " + Exps[i].expReq);
        if (i == animCount - 1)
        {
            speedAnimation = 1f;
        }
        else
        {
            speedAnimation = 0.5f;
        }
        timer *= speedAnimation;

        while (i < animCount)
        {
            // A segment runs until the timer reaches its end fraction times the speed. Each frame
            // the timer advances by frame time, and the shown exp and the bar width follow the
            // timer.
            if (timer < speedAnimation *((float)Exps[i].endExp / Exps[i].expReq))
            {
                timer += Time.deltaTime;
                startExp = Mathf.Clamp((int) (Exps[i].expReq * (timer / speedAnimation)), 0, (int)Exps[i].endExp);

                size.x = Mathf.Clamp((timer / speedAnimation) * initWidth, 0f, initWidth);
                barLevel.sizeDelta = size;
                Debug.Log("NOW START EXP IS " + startExp + " with timer " + timer);
            }
            else
            {
                // On finishing a segment the next one begins from an empty bar, the particles are
                // switched on, and both level texts move up. After the last segment the loop
                // exits.
                i += 1;
                if (i == animCount)
                    break;
                if (i == animCount - 1)
                {
                    speedAnimation = 1f;
                }
                else
                {
                    speedAnimation = 0.5f;
                }
                startExp = (int)Exps[i].startExp;

                particle1.gameObject.SetActive(true);
                particle2.gameObject.SetActive(true);
                size.x = 0f;
                baseLevel.text = (currentLevel + i).ToString();
                
                timer = 0f;
                rodLevel.text = "LV. " + Exps[i].level.ToString();
                Debug.Log("NOW ROD LEVEL UP TO " + Exps[i].level);
            }

            textExp.text = startExp.ToString() + " / " + Exps[i].expReq.ToString();
            barLevel.sizeDelta = size;
            // Waiting for Time.deltaTime seconds lets about one frame pass between steps.
            yield return new WaitForSeconds(Time.deltaTime);
        }

        CompletedAnimation();
    }


    void Update()
    {
        // Particles are hidden once their systems have finished playing.
        if (!particle1.IsAlive())
        {
            particle1.gameObject.SetActive(false);
        }
        if (!particle2.IsAlive())
        {
            particle2.gameObject.SetActive(false);
        }
    }

    private void CompletedAnimation()
    {
        RodEnhanceManager.Instance.RefreshItemInventory();
    }

    /// <summary>
    /// One level's slice of the animation: the starting and ending exp within the level, the exp
    /// the level requires, and the level number shown.
    /// </summary>
    public class ExpClass
    {
        public float startExp;
        public float endExp;
        public float expReq;
        public int level;

        public ExpClass(float _startExp, float _endExp, float _expReq, int _level)
        {
            startExp = _startExp;
            endExp = _endExp;
            expReq = _expReq;
            level = _level;
        }
    }
}

/*
 * Runs a tap-in-order mini-game under a countdown needle. GeneratePattern instantiates a random
 * pattern prefab under the spinning _container, hands it this instance and has it build its
 * buttons. The pattern then reports each tapped number through CheckWeight. Update moves the
 * needle from _startRot to _endRot. The game ends through EndQTA when the needle arrives (result
 * 0), when a number is skipped (result 0) or when the last number is reached (result 1); EndQTA
 * raises the end events and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class QTA_MOVING_TAP : MonoBehaviour
{
    public QTAClass _qtaClass;
    public QTA_Tap_Sequence_Pattern[] _patterns;
    public Transform _timerObject;
    public Transform _container;

    private QTA_Tap_Sequence_Pattern _pattern;
    private int _selectedPattern = 0;

    private int _weight = 0;
    private Vector3 _endRot = new Vector3(0, 0, -22);
    private Vector3 _startRot = new Vector3(0, 0, -155);
    private float _timeSpeed = 0.2f;
    private float _t = 0;
    private bool _isDestroy;

    private QTA_MOVING_TAP _instance;

    void Awake()
    {
        _instance = this;
    }

    void OnEnable()
    {
        _weight = 0;
    }

    void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {
        GeneratePattern();
    }

    public void GeneratePattern()
    {
        int diff = _qtaClass.getDifficulity;

        // The integer Random.Range excludes its upper bound, so index is 1, 2 or 3 and the number
        // of taps needed (_selectedPattern) is 2, 3 or 4; for example, index 2 requires reaching
        // weight 3.
        int index = Random.Range(1, 4);
        _selectedPattern = index + 1;

        // At 1/20.5 to 1/30.5 per second, the needle takes about 20.5 to 30.5 seconds to reach the
        // end.
        _timeSpeed = 1 / Random.Range(20.5f, 30.5f);

        _pattern = Instantiate(_patterns[index]) as QTA_Tap_Sequence_Pattern;
        _pattern.SetQTAParrent(ref _instance);
        _pattern.transform.parent = _container;
        _pattern.transform.localPosition = new Vector3(0, 0, 0);
        _pattern.GenerateButtons();
    }

    public int CheckWeight(int weight)
    {
        // Any weight at most one above the last accepted one is taken; for example, with _weight 1
        // a tap on 2 is accepted, while a tap on 3 gives errorWeight 2 and fails the game.
        int errorWeight = weight - _weight;

        if (errorWeight > 1)
        {
            ForceFailure();

            return errorWeight;
        }
        else
        {
            _weight = weight;
            CheckVictory();
        }

        return 1;
    }

    void ForceFailure()
    {
        // Setting _t to 1 snaps the needle to its end position, so the timer shows as run out on
        // failure.
        _t = 1;
        _timerObject.transform.localEulerAngles = Vector3.Lerp(_startRot, _endRot, _t);
        EventManager.StartComplimentEffectMethod(0, false);
        EndQTA(0);
    }

    void CheckVictory()
    {
        if (_weight == _selectedPattern)
        {
            // Setting _isDestroy first stops Update's timer during the 0.5-second delay, so the
            // timeout cannot end the game a second time as a failure.
            _isDestroy = true;
            EventManager.StartComplimentEffectMethod(1, false);
            StartCoroutine(PerformEndQTA(1));
        }
    }

    IEnumerator PerformEndQTA(int result)
    {
        yield return new WaitForSeconds(0.5f);
        EndQTA(result);
    }

    void EndQTA(int result = 0)
    {
        Destroy(this.gameObject, 0.5f);
        EventManager.StartQuickFlashEffectMethod(0);
        EventManager.EndQTAMiniGameMethod(result);
        _isDestroy = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (_isDestroy) return;

        if (_t < 1)
        {
            _t += _timeSpeed * Time.deltaTime;
            _timerObject.transform.localEulerAngles = Vector3.Lerp(_startRot, _endRot, _t);
        }
        else
        {
            EndQTA();
        }

        // The container, and the pattern under it, keeps turning at 80 degrees per second while
        // the game runs.
        _container.eulerAngles += 80 * Vector3.back * Time.deltaTime;
    }
}

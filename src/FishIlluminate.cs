/*
 * Drives a fish's glow from its quality level. Awake finds the Fish component two parents up and
 * takes the renderer's material from the texture object. OnEnable copies the fish's quality, and
 * LateUpdate re-applies the matching tint and colour every frame, so a SetIlluminate call takes
 * effect on the next pass. Quality 4 also parents a particle effect from FishManager under this
 * object. Illuminate runs a coroutine that raises the material's _GlowV from 1 to the current tint
 * and then lowers it back.
 */
using UnityEngine;
using System.Collections;

public class FishIlluminate : MonoBehaviour {

    public GameObject _FishTexture;
    Material _material;
    Fish _fish;

    public float _speedFadeIn = 0.1f;
    public float _speedFadeOut = 0.01f;
    public Color _color1 = new Color(1, 1, 1, 1);
    public Color _color2 = new Color(1, 1, 1, 0.9f);
    public Color _color3 = new Color(0, 0, 0, 1);
    public Color _color4 = new Color(0, 0, 0, 0.9f);

    public float _tint = 1.1f;

    GameObject _particleEffect;

    void Awake()
    {
        _particleEffect = null;
        // The Fish must sit on this object's grandparent; a shallower hierarchy makes
        // transform.parent.parent throw.
        _fish = transform.parent.parent.GetComponent<Fish>();
        // Renderer.material gives a per-renderer material instance, so glow changes here touch
        // only this fish.
        _material = _FishTexture.GetComponent<Renderer>().material;
    }

    bool _battle = false;
    void OnEnable()
    {
        _quality = _fish._fishQuality;
        SetQualityEffect();
    }

    [SerializeField]
    private int _quality;

    public void SetIlluminate (int quality)
    {
        _quality = quality;
        SetQualityEffect();
    }

    void LateUpdate()
    {
        SetQualityEffect();
    }

    void SetQualityEffect ()
    {
        // Qualities 0 to 4 raise the tint from 1 to 2; any other value keeps the previous tint and
        // colour.
        switch (_quality)
        {
            case 0:
                _tint = 1f;
                _color2 = Color.white;
                break;
            case 1:
                _tint = 1.1f;
                _color2 = Color.white;
                break;
            case 2:
                _tint = 1.4f;
                _color2 = Color.white;
                break;
            case 3:
                _tint = 1.6f;
                _color2 = Color.white;
                break;
            case 4:
                _tint = 2f;
                _color2 = new Color(0.9f, 1f, 0.7f, 0.9f);
                if (_particleEffect == null)
                {
                    // Without a FishManager the method returns before creating anything, and the
                    // next LateUpdate tries again.
                    if (FishManager.Instance == null)
                        return;
                    _particleEffect = new GameObject();
                    _particleEffect = (GameObject)Instantiate(FishManager.Instance._fishEffectsPrefab[0], transform.position, transform.rotation);
                    // Parenting keeps the effect moving with the fish, and the null check above
                    // stops a second one being made while it exists.
                    _particleEffect.transform.parent = transform;
                }
                break;
            default:
                break;
        }
    }

    public void Illuminate ()
    {
        if (_FishTexture != null)
        {
            StartCoroutine(PerformIlluminate());
        }
    }

    IEnumerator PerformIlluminate()
    {
        float t = 0;
        // t climbs by deltaTime divided by the fade time, so with _speedFadeIn at 0.1 a 60 fps
        // frame adds about 0.17 and the rise lasts about six frames. Mathf.Lerp clamps t, so a
        // last step past 1 still lands on the tint.
        while (t < 1)
        {
            t += (1f / _speedFadeIn) * Time.deltaTime;
            _material.SetFloat("_GlowV", Mathf.Lerp(1, _tint, t));
            // A tiny wait resumes the loop after roughly one frame.
            yield return new WaitForSeconds(0.0001f);
        }

        t = 0;
        // With _speedFadeOut at its default of 0.01, each frame adds about 1.7 to t, so the glow
        // drops back to 1 within a single frame.
        while (t < 1)
        {
            t += (1f / _speedFadeOut) * Time.deltaTime;
            _material.SetFloat("_GlowV", Mathf.Lerp(_tint, 1, t));
            yield return new WaitForSeconds(0.0001f);
        }
    }
}

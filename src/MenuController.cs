/*
 * Settings screen where sliders set field of view, frame-rate cap and character, with live labels
 * and a sprite preview; the Apply methods save the values under "FOV", "FPS" and "Character",
 * which PlayerControls reads in Start.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class MenuController : MonoBehaviour
{
    
    //Holds values in the textbar of the input settings
    [SerializeField] private Slider fovSlider;
    [SerializeField] private Slider fpsSlider;
    [SerializeField] private Slider spriteSlider;
    [SerializeField] private TextMeshProUGUI fovValue;
    [SerializeField] private TextMeshProUGUI fpsValue;
    [SerializeField] private Image sprite;
    public Sprite[] sprites = new Sprite[3];

    void Start()
    {
        // Awake has already added the listeners, so this assignment can fire ChangeSpriteValue.
        // The next line sets the preview anyway, for the case where the value is unchanged and no
        // event fires.
        spriteSlider.value = PlayerPrefs.GetInt("Character");
        sprite.sprite = sprites[PlayerPrefs.GetInt("Character")];
    }

    void Awake()
    {
        // Listeners are added once, so each change runs its handler once.
        fovSlider.onValueChanged.AddListener((float p) =>
        {
            ChangeValue();
        });
        fpsSlider.onValueChanged.AddListener((float p) =>
        {
            ChangeFPSValue();
        });
        spriteSlider.onValueChanged.AddListener((float p) =>
        {
            ChangeSpriteValue();
        });
    }

    //Displays values in textbars
    private void ChangeValue()
    {
        fovValue.text = Mathf.Round(fovSlider.value).ToString();
    }

    private void ChangeFPSValue()
    {
        fpsValue.text = fpsSlider.value.ToString();
    }

    private void ChangeSpriteValue()
    {
        // The value is cast to an index into sprites, so the slider's range must stay within that
        // array's indices.
        sprite.sprite = sprites[(int)spriteSlider.value];
    }

    //Applies Values too the settings
    public void ApplyFov()
    {
        PlayerPrefs.SetFloat("FOV", fovSlider.value);
    }

    public void ApplyFPS()
    {
        PlayerPrefs.SetFloat("FPS", fpsSlider.value);
    }

    public void ApplySprite()
    {
        PlayerPrefs.SetInt("Character", (int)spriteSlider.value);
    }
}

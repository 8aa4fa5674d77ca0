/*
 * Settings dialog with four toggles that mirror InfoGame.Setting and the saved preferences.
 * OnEnable loads the current values into the toggles. Each toggle change writes both copies, saves
 * the preferences and notifies the audio manager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DialogSetting : MyDialogs
{
    public Toggle toggleMusic;
    public Toggle toggleSound;
    public Toggle toggleNhanLoiMoiChoi;
    public Toggle toggleReady;

    // Use this for initialization
    void Start()
    {
        // Each toggle passes its own type number, 0 to 3, so onValueChange knows which setting to
        // write.
        toggleMusic.onValueChanged.AddListener(delegate
        {
            onValueChange(0, toggleMusic.isOn);
        });
        toggleSound.onValueChanged.AddListener(delegate
        {
            onValueChange(1, toggleSound.isOn);
        });
        toggleNhanLoiMoiChoi.onValueChanged.AddListener(delegate
        {
            onValueChange(2, toggleNhanLoiMoiChoi.isOn);
        });
        toggleReady.onValueChanged.AddListener(delegate
        {
            onValueChange(3, toggleReady.isOn);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // Assigning isOn fires onValueChanged when the value differs. After Start has added the
        // listeners, this can also trigger a save that writes back the same stored values.
        toggleMusic.isOn = InfoGame.Setting.music;
        toggleSound.isOn = InfoGame.Setting.sound;
        toggleNhanLoiMoiChoi.isOn = InfoGame.Setting.nhanLoiMoiChoi;
        toggleReady.isOn = InfoGame.Setting.ready;
    }

    /// <summary>
    /// Types 0, 1 and 2 map to their own settings; any other value writes the ready setting.
    /// </summary>
    private void onValueChange(int type, bool v)
    {
        if (type == 0)
        {
            InfoGame.Setting.music = v;
            Preference.getInstance().dataGame.isNhacNen = v;
        }
        else if (type == 1)
        {
            InfoGame.Setting.sound = v;
            Preference.getInstance().dataGame.isAmThanh = v;
        }
        else if (type == 2)
        {
            InfoGame.Setting.nhanLoiMoiChoi = v;
            Preference.getInstance().dataGame.isNhanLoiMoiChoi = v;
        }
        else
        {
            InfoGame.Setting.ready = v;
            Preference.getInstance().dataGame.isTuDongSS = v;
        }
        // Preferences are saved on every single change, then the audio manager refreshes so the
        // music and sound settings take effect.
        Preference.getInstance().saveData();
        GameController.Instance().audioManager.OnSettingChange();
    }
}

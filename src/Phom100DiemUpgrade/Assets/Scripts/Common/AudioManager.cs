/*
 * Plays, stops and mutes a fixed set of AudioSource components chosen by AUDIO_TYPE. Each play
 * depends on the music and sound settings in InfoGame.Setting. Start fills the map from type to
 * source, so play and stop calls made before Start fail on the dictionary lookup. Update hooks a
 * shared click sound onto whichever Button is selected when the mouse goes down, and
 * OnSettingChange brings the playing sources in line after a setting changes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
public class AudioManager : MonoBehaviour
{
    public enum AUDIO_TYPE
    {
        BKG_MUSIC,
        COUNT_DOWN,
        TIME_COUNT,
        ALERT,
        CHIABAI,
        THUA,
        TO,
        THANG,
        MESSAGE,
        BUTTON
    }
    public AudioSource audio_bkg_music;
    public AudioSource audio_countdown;
    public AudioSource audio_timecount;
    public AudioSource audio_alert;
    public AudioSource audio_chiabai;
    public AudioSource audio_thua;
    public AudioSource audio_to;
    public AudioSource audio_thang;
    public AudioSource audio_message;
    public AudioSource audio_button;
    /// <summary>
    /// Filled by InitListAudio in Start, after which every AUDIO_TYPE has an entry.
    /// </summary>
    private Dictionary<AUDIO_TYPE, AudioSource> listAudio = new Dictionary<AUDIO_TYPE, AudioSource>();
    /// <summary>
    /// Created once and reused, so RemoveListener can match the same delegate that AddListener
    /// attached.
    /// </summary>
    private UnityAction onClickButton;
    private void Start()
    {
        InitListAudio();
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject selectedObj = EventSystem.current.currentSelectedGameObject;
            if (selectedObj == null)
            {
                return;
            }
            Button button = selectedObj.GetComponent<Button>();
            if (button == null)
            {
                return;
            }
            if (onClickButton == null)
            {
                onClickButton = () =>
                {
                    startAudio(AUDIO_TYPE.BUTTON);
                };
            }
            // Removing before adding leaves the button with a single copy of the listener, so
            // repeated clicks do not stack the sound.
            button.onClick.RemoveListener(onClickButton);
            button.onClick.AddListener(onClickButton);
        }
    }
    void InitListAudio()
    {
        listAudio[AUDIO_TYPE.BKG_MUSIC] = audio_bkg_music;
        listAudio[AUDIO_TYPE.COUNT_DOWN] = audio_countdown;
        listAudio[AUDIO_TYPE.TIME_COUNT] = audio_timecount;
        listAudio[AUDIO_TYPE.ALERT] = audio_alert;
        listAudio[AUDIO_TYPE.CHIABAI] = audio_chiabai;
        listAudio[AUDIO_TYPE.THUA] = audio_thua;
        listAudio[AUDIO_TYPE.TO] = audio_to;
        listAudio[AUDIO_TYPE.THANG] = audio_thang;
        listAudio[AUDIO_TYPE.MESSAGE] = audio_message;
        listAudio[AUDIO_TYPE.BUTTON] = audio_button;
    }
    /// <summary>
    /// Background music follows only the music setting, and every other type follows only the sound
    /// setting.
    /// </summary>
    public bool checkEnableSound(AUDIO_TYPE type)
    {
        //nếu nhạc nền và cài đặt tắt nhạc nền
        if (type == AUDIO_TYPE.BKG_MUSIC && !InfoGame.Setting.music)
        {
            return false;
        }
        //nếu loại nhạc khác nhạc nền và cài đặt tắt nhạc hiệu ứng
        if ((type != AUDIO_TYPE.BKG_MUSIC) && !InfoGame.Setting.sound)
        {
            return false;
        }
        return true;
    }
    public void startAudio(AUDIO_TYPE type)
    {
        if (!checkEnableSound(type))
        {
            return;
        }
        listAudio[type].Play();
    }
    /// <summary>
    /// PlayOneShot layers the clip over any sound already playing on the source instead of
    /// restarting it.
    /// </summary>
    public void startAudioOneShot(AUDIO_TYPE type)
    {
        if (!checkEnableSound(type))
        {
            return;
        }
        listAudio[type].PlayOneShot(listAudio[type].clip);
    }
    public void startIfNotPlaying(AUDIO_TYPE type)
    {
        if (!checkEnableSound(type))
        {
            return;
        }
        if (!listAudio[type].isPlaying)
        {
            listAudio[type].Play();
        }
    }
    /// <summary>
    /// Stops the source whatever the settings are.
    /// </summary>
    public void stopAudio(AUDIO_TYPE type)
    {
        listAudio[type].Stop();
    }
    /// <summary>
    /// Starts or stops the background music to match the music setting, and when sound is off stops
    /// every other source. Turning sound back on restarts nothing.
    /// </summary>
    public void OnSettingChange()
    {
        if (InfoGame.Setting.music && !audio_bkg_music.isPlaying)
        {
            audio_bkg_music.Play();
        }
        if (!InfoGame.Setting.music && audio_bkg_music.isPlaying)
        {
            audio_bkg_music.Stop();
        }
        if (!InfoGame.Setting.sound)
        {
            foreach (KeyValuePair<AUDIO_TYPE, AudioSource> pair in listAudio)
            {
                if (pair.Key == AUDIO_TYPE.BKG_MUSIC)
                {
                    continue;
                }
                pair.Value.Stop();
            }
        }
    }
}

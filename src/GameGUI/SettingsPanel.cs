using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace GameGUI{
    public class SettingsPanel : MonoBehaviour {

        [Header("Audio:")]
        public AudioSource backgroundSound;
        public AudioSource btnClick;
        public AudioSource[] airplanes;
        public AudioSource alerts;

        [Header("Music:")]
        public Toggle musicToggle;
        public Slider musicSlider;
        public GameObject musicTextOn;
        public GameObject musicTextOff;
        /// <summary>
        /// Static, so other scripts can read the effect volume through SoundVolume. It starts at
        /// full volume, as the sound slider does, until OnSoundSlider first runs.
        /// </summary>
        private static float soundVolume = 1;

        [Header("Sound:")]
        public Toggle soundToggle;
        public Slider soundSlider;
        public GameObject soundTextOn;
        public GameObject soundTextOff;
        public static float SoundVolume { get { return soundVolume; } }

        /// <summary>
        /// GlobalParameters.IsPopup is true only while this panel is active.
        /// </summary>
        public void OnEnable(){
            GlobalParameters.IsPopup = true;
        }

        public void OnDisable(){
            GlobalParameters.IsPopup = false;
        }

        /// <summary>
        /// Escape acts the same as the resume button.
        /// </summary>
        void Update() {
            if (Input.GetKeyDown(KeyCode.Escape)){
                OnResumeBtn();
            }
        }

        /// <summary>
        /// Toggle and slider drive each other: the toggle sets the slider to 0, or to 1 when it was
        /// at 0, and the slider sets the toggle, so a slider moved up from 0 keeps its value.
        /// Assigning isOn or value with the value already held raises no event in Unity UI, so this
        /// does not loop. The slider sets the volume before the toggle, so when turning the toggle
        /// on moves the slider to 1, the volume ends at 1 too.
        /// </summary>
        public void OnMusicToggle(bool _value) {
            musicTextOff.SetActive(!_value);
            musicTextOn.SetActive(_value);
            if (!_value || musicSlider.value == 0)
                musicSlider.value = _value ? 1 : 0;
        }
        
        public void OnMusicSlider(float _value) {
            backgroundSound.volume = _value;
            if (_value == 0){
                musicToggle.isOn = false;
            }
            else{
                musicToggle.isOn = true;
            }
        }

        public void OnSoundToggle(bool _value) {
            soundTextOff.SetActive(!_value);
            soundTextOn.SetActive(_value);
            if (!_value || soundSlider.value == 0)
                soundSlider.value = _value ? 1 : 0;
        }

        /// <summary>
        /// One slider sets the volume of every effect source and the static SoundVolume. Music is
        /// controlled separately.
        /// </summary>
        public void OnSoundSlider(float _value) {
            soundVolume = _value;
            btnClick.volume = _value;
            foreach (AudioSource go in airplanes){
                go.volume = _value;
            }
            alerts.volume = _value;
            if (_value == 0){
                soundToggle.isOn = false;
            }
            else{
                soundToggle.isOn = true;
            }
        }

        public void OnResumeBtn() {
            gameObject.SetActive(false);
        }

        public void OnMainMenuBtn() {
            SceneManager.LoadScene("MainMenu");
        }
    }
}

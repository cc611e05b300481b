/*
 * Drives a kiosk-style sequence of Slide assets. HandleClickFunction is the single entry point: it
 * hides every button, cancels all pending timers, picks the main or looping video player, shows or
 * hides the 3D models, and then re-enables the slide's buttons. Coroutines chain the flow by
 * feeding another slide back into HandleClickFunction, switching to a follow-up clip, or, after
 * the idle timeout, calling Start to return to slides[0].
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Video;
namespace ZALRINOR
{
    public class MainScript : MonoBehaviour
    {
        /// <summary>
        /// Idle timeout in whole seconds, used when a slide has initVeille set.
        /// </summary>
        public int timerCompteurVeille;
        public Transform boutons;
        public VideoPlayer video_player;
        public VideoPlayer video_player_loop;
        public Slide[] slides;
        /// <summary>
        /// Reapplied to each model every time a slide shows it, so the model restarts at this
        /// scale.
        /// </summary>
        public Vector3 StartScale;
        public GameObject Avion;
        public GameObject virolleavant;
        public GameObject arbredetransfert;

        // Start is called before the first frame update
        void Start()
        {
            // Requires slides to be non-empty. slides[0] is also where the idle timeout returns.
            HandleClickFunction(slides[0]);
        }

        public void HandleClickFunction(Slide slide)
        {
            DesactivationBoutons(boutons);
            // Cancels every timer from the previous slide, including the idle countdown,
            // auto-advance, the clip switch and delayed buttons, so none of them can fire on top
            // of the new slide.
            StopAllCoroutines();            
            video_player.Stop();
            video_player_loop.Stop();
            if (slide.isAvion)
            {
                Avion.SetActive(true);
                Avion.transform.localScale = StartScale;
            }
            else
            {
                Avion.SetActive(false);
            }
                // Slides marked isSuiteLoop leave virolleavant and arbredetransfert exactly as the
                // previous slide left them.
                if (!slide.isSuiteLoop)
            {
                //VIROLLE AVANT
                if(slide.isVirolleavant)
                {
                    virolleavant.SetActive(true);
                    virolleavant.transform.localScale = StartScale;
                }
                else
                {
                    virolleavant.SetActive(false);
                }
                //ARBRE DE TRANSFERT
                if (slide.isArbredetransfert)
                {
                    arbredetransfert.SetActive(true);
                    arbredetransfert.transform.localScale = StartScale;
                }
                else
                {
                    arbredetransfert.SetActive(false);
                }
            }            
            
            if (slide.initVeille)
            {
                StopCoroutine("activation_compteur_veille"); 
                StartCoroutine("activation_compteur_veille", timerCompteurVeille);
            }
            // Checked after initVeille, so a slide with both flags set ends up with no idle
            // countdown running.
            if(slide.StopCompteurVeille)
            {
                StopCoroutine("activation_compteur_veille");
            }
            // Non-loop slides play on video_player; loop slides use video_player_loop. Timed
            // follow-ups are only scheduled for non-loop slides.
            if (!slide.isLoop)
            {
                video_player.clip = slide.videoClip;                
                video_player.Play();
                video_player_loop.Stop();
                if (slide.isSliderAfterSlide)
                {
                    StartCoroutine(activation_slider_suivant(slide.videoClipTimerAfterSlider, slide.SliderAfterSlide));
                }

                if (slide.ExecuteFunctionAfterTimer)
                {
                    // The object is activated immediately, with no wait.
                    slide.ScriptToExecute.SetActive(true);
                }
                if (slide.isLoopAfterVideo)
                {
                    // After videoClipTimer seconds, the main player switches to videoAfterLoop.
                    StartCoroutine(activation_compteur_video_loop(slide.videoClipTimer, slide.videoAfterLoop));
                }

            }
            else
            {
                video_player_loop.clip = slide.videoClip;               
                video_player_loop.Play();
                video_player.Stop();
            }

            if(slide.TimerBOUTONS)
            {
                // The buttons reappear after a fixed 2 seconds.
                StartCoroutine(activation_bouton_delayed(2, slide));
            }
            else
            {
                // The count comes from slide.boutons, but the lookup uses boutonsName, so
                // boutonsName needs at least that many entries. Each name must match a child of
                // boutons, because Find returns null otherwise and the access throws.
                for (int i = 0; i < slide.boutons.Length; i++)
                {
                    boutons.transform.Find(slide.boutonsName[i]).gameObject.SetActive(true);
                }
            }
                
        }

        private void DesactivationBoutons(Transform parent)
        {
            foreach (Transform child in parent)
            {
                child.gameObject.SetActive(false);
            }
        }
        private void ActivationSliderSuivant(Slide slidersuivant)
        {
            HandleClickFunction(slidersuivant);
        }
        /// <summary>
        /// Runs only if HandleClickFunction is not called again before the timer ends, since that
        /// call stops all coroutines.
        /// </summary>
        IEnumerator activation_compteur_video_loop(float timer, VideoClip videoclipAfterTimer)
        {
            yield return new WaitForSeconds(timer);
            video_player.clip = videoclipAfterTimer;
            video_player.Play();
            video_player_loop.Stop();

        }
        IEnumerator activation_compteur_veille(int timer)
        {
            yield return new WaitForSeconds(timer);
            // Re-running Start reloads slides[0] through HandleClickFunction.
            Start();
        }
        IEnumerator activation_slider_suivant(float timer, Slide slidersuivant)
        {
            yield return new WaitForSeconds(timer);
            ActivationSliderSuivant(slidersuivant);
        }
        IEnumerator activation_bouton_delayed(int timer, Slide slide)
        {
            yield return new WaitForSeconds(timer);
            for (int i = 0; i < slide.boutons.Length; i++)
            {
                boutons.transform.Find(slide.boutonsName[i]).gameObject.SetActive(true);
            }
        }

    }
}

/*
 * Describes one screen of the MainScript flow. It sets which clip plays and on which player, what
 * follows after timed delays, which buttons and models appear, and whether the idle countdown
 * starts or stops.
 */
using UnityEngine;
using UnityEngine.Video;
namespace ZALRINOR
{

    [CreateAssetMenu(menuName = "Slide/New slide")]
    public class Slide : ScriptableObject
    {
        public bool isLoop;
        public bool initVeille;
        public bool StopCompteurVeille;
        public bool isLoopAfterVideo;
        public bool isSliderAfterSlide;
        public Slide SliderAfterSlide;
        public VideoClip videoClip;
        public VideoClip videoAfterLoop;
        public float videoClipTimer;
        public float videoClipTimerAfterSlider;
        public GameObject[] boutons;
        /// <summary>
        /// Used to find the buttons by name under MainScript.boutons. The length of boutons decides
        /// how many names are read.
        /// </summary>
        public string[] boutonsName;
        public bool ExecuteFunctionAfterTimer;
        public GameObject ScriptToExecute;
        public bool TimerBOUTONS;
        public bool isAvion;
        public bool isVirolleavant;
        public bool isArbredetransfert;
        public bool isSuiteLoop;
    }
}

/*
 * Shows the scene's four character objects according to the story route. Start reads the route
 * from StoryRouteManager, hides all four, then activates a set for that route. Route1 shows the
 * two siblings and the normal wizard, Route2 shows only the laughing wizard, and any other route
 * shows only the siblings. Every object is null-checked, so an unassigned slot is skipped.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQHandG.Game
{
    public class HandGCharacterSpowner : MonoBehaviour
    {
        [SerializeField]
        private GameObject gretelNormal;
        [SerializeField]
        private GameObject hanzelNormal;
        [SerializeField]
        private GameObject wizardNormal;
        [SerializeField]
        private GameObject wizardLaugh;

        private void Start()
        {
            SpownCharacter();
        }

        public void SpownCharacter()
        {
            StoryRouteManager.Route route = SingletonMonoBehaviour<StoryRouteManager>.Instance.storyRoute;
            SpownCharacter(route);
        }

        public void SpownCharacter(StoryRouteManager.Route route)
        {
            // Hiding first matters because SpownNormal and SpownStage6 only switch objects on;
            // without it, characters from an earlier route would stay visible when the route
            // changes.
            this.AllCharacterHidden();

            if (route == StoryRouteManager.Route.Route1)
            {
                this.SpownStage6();
            }
            else if (route == StoryRouteManager.Route.Route2)
            {
                this.SpownStage7();
            }
            else
            {
                this.SpownNormal();
            }
        }

        public void AllCharacterHidden()
        {
            if (this.gretelNormal != null)
            {
                this.gretelNormal.SetActive(false);
            }
            if (this.hanzelNormal != null)
            {
                this.hanzelNormal.SetActive(false);
            }
            if (this.wizardNormal != null)
            {
                this.wizardNormal.SetActive(false);
            }
            if (this.wizardLaugh != null)
            {
                this.wizardLaugh.SetActive(false);
            }
        }

        /// <summary>
        /// This activates the siblings without hiding anyone else, so it depends on a prior
        /// AllCharacterHidden for a clean set.
        /// </summary>
        public void SpownNormal()
        {
            if (this.gretelNormal != null)
            {
                this.gretelNormal.SetActive(true);
            }
            if (this.hanzelNormal != null)
            {
                this.hanzelNormal.SetActive(true);
            }
        }

        public void SpownStage6()
        {
            // This builds on SpownNormal, so Route1 adds the normal wizard to the siblings; the
            // laughing wizard is left in whatever state it was.
            this.SpownNormal();
            if (this.wizardNormal != null)
            {
                this.wizardNormal.SetActive(true);
            }
        }

        /// <summary>
        /// The siblings and the normal wizard are hidden again even though SpownCharacter already
        /// hid everyone, so calling this method on its own gives the same result.
        /// </summary>
        public void SpownStage7()
        {
            if (this.gretelNormal != null)
            {
                this.gretelNormal.SetActive(false);
            }
            if (this.hanzelNormal != null)
            {
                this.hanzelNormal.SetActive(false);
            }
            if (this.wizardNormal != null)
            {
                this.wizardNormal.SetActive(false);
            }
            if (this.wizardLaugh != null)
            {
                this.wizardLaugh.SetActive(true);
            }
        }
    }
}

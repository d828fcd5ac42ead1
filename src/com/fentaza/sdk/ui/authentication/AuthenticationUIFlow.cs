/*
 * Switches between five authentication panels, playing an exit animation on the visible panel
 * before activating the requested one. Each Show method sets targetView, whose setter first moves
 * the old target into currentView, so the previous target becomes the panel to hide.
 * HideCurrentView then registers OnExitAnimationCompleted with that panel's ExitAnimationListener
 * and fires its Exit trigger. On completion, the old panel is deactivated and the target is
 * brought to the front and activated. Awake hides every assigned panel, and Start shows the social
 * login panel.
 */
using UnityEngine;

namespace com.fentaza.sdk.ui.authentication
{
    /// <summary>
    /// This class is responsible for managing the forms that are part of the authentication flow
    /// Currently login & the sign up views are controlled by this class
    /// </summary>
    public class AuthenticationUIFlow : MonoBehaviour
    {
        public RectTransform socialLoginView;
        public RectTransform loginFentazaView;
        public RectTransform signupFentazaView;
        public RectTransform requestResetCodeView;
        public RectTransform resetPasswordView;

        /// <summary>
        /// Setting this pushes the previous target into currentView. For example, from social
        /// login, ShowLoginView leaves currentView as social and targetView as login.
        /// </summary>
        private RectTransform targetView{
            get{ return _tv; }
            set{
                currentView = _tv;
                _tv = value;
            }
        }
        private RectTransform _tv;

        /// <summary>
        /// The setter caches the panel's Animator and ExitAnimationListener. When null is assigned,
        /// the cached components keep their previous values.
        /// </summary>
        private RectTransform currentView{
            get{ return _cv; }
            set{
                _cv = value;
                if(_cv!=null) currentAnimator = _cv.GetComponent<Animator>();
                if(_cv!=null) exitAnimationListener = _cv.GetComponent<ExitAnimationListener>();
            }
        }
        private RectTransform _cv;

        private Animator currentAnimator;
        private ExitAnimationListener exitAnimationListener;

        private void Awake()
        {
            if (socialLoginView != null)
                socialLoginView.gameObject.SetActive(false);

            if (loginFentazaView != null)
                loginFentazaView.gameObject.SetActive(false);

            if (signupFentazaView != null)
                signupFentazaView.gameObject.SetActive(false);

            if (requestResetCodeView != null)
                requestResetCodeView.gameObject.SetActive(false);

            if (resetPasswordView != null)
                resetPasswordView.gameObject.SetActive(false);
        }

        void Start()
        {
            // The inner assignment runs first and briefly sets currentView to the old null target.
            // The outer one then sets currentView to the social panel as well. socialLoginView
            // must be assigned here.
            currentView = targetView = socialLoginView;
            targetView.gameObject.SetActive(true);
        }

        /// <summary>
        /// Open up the fentaza sign up view
        /// </summary>
        public void ShowSignUpView()
        {
            if (signupFentazaView != null)
            {
                targetView = signupFentazaView;
                HideCurrentView();
            }
        }

        /// <summary>
        /// Open up the fentaza login view
        /// </summary>
        public void ShowLoginView()
        {
            if (loginFentazaView != null)
            {
                targetView = loginFentazaView;
                HideCurrentView();
            }
        }

        public void ShowRequestResetCodeView()
        {
            if (requestResetCodeView != null)
            {
                targetView = requestResetCodeView;
                HideCurrentView();
            }
        }

        public void ShowResetPasswordView()
        {
            if (resetPasswordView != null)
            {
                targetView = resetPasswordView;
                HideCurrentView();
            }
        }

        /// <summary>
        /// Open up the social login view
        /// </summary>
        public void ShowSocialLoginView()
        {
            if (socialLoginView != null)
            {
                targetView = socialLoginView;
                HideCurrentView();
            }
        }

        /// <summary>
        /// Clears the target so that no panel is activated after the exit animation, while the
        /// setter still moves the last target into currentView to be hidden.
        /// </summary>
        public void ExitAuthentication()
        {
            targetView = null;
            HideCurrentView();
        }

        private void HideCurrentView()
        {
            Debug.Log("Hide Current View");
            // Assigning with = replaces any handler set earlier on this listener instead of adding
            // to it.
            exitAnimationListener.onExitAnimationCompleteCallback = OnExitAnimationCompleted;
            currentAnimator.SetTrigger("Exit");
        }

        private void OnExitAnimationCompleted()
        {
            currentView.gameObject.SetActive(false);
            if (targetView != null)
            {
                // Moves the target to the end of its parent's children so it draws above its
                // sibling panels.
                targetView.SetAsLastSibling();
                targetView.gameObject.SetActive(true);
            }
        }

    }
}

/*
 * Moves the tank between the level stops of the world map. Each frame it reads the Move, Confirm
 * and Return actions. The sign of Move picks an animator trigger toward the next or previous stop
 * from Worldmap.State. Confirm opens the load menu while the transition is S, and Return goes back
 * to the main scene. The controls are static, so Manager can switch them off while a menu is open.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using telrira.store;

namespace telrira.wm
{
    public class PanzerController : MonoBehaviour
    {
        /// <summary>
        /// This field is shared by every instance, and each Awake replaces it with a new instance.
        /// </summary>
        public static PanzerControls controls;

        private static Animator animator;
        private Bubble bubble;

        void Awake()
        {
            controls = new PanzerControls();
        }

        private void OnEnable()
        {
            controls.Enable();
        }

        private void OnDisable()
        {
            controls.Disable();
        }

        void Start()
        {
            animator = GetComponent<Animator>();
            bubble = GameObject.Find("/Bubble").GetComponent<Bubble>();
        }

        void Update()
        {
            // Move is one axis: a positive value heads from L1 toward LB and a negative value
            // heads back.
            float moveValue = controls.Worldmap.Move.ReadValue<float>();
            float confirmValue = controls.Worldmap.Confirm.ReadValue<float>();
            float returnValue = controls.Worldmap.Return.ReadValue<float>();

            switch (Worldmap.State)
            {
                case States.L1:
                    bubble.UpdateLevel(transform);
                    if (moveValue > 0.0f) { animator.SetTrigger(Params.L1L2TR); }
                    break;
                case States.L2:
                    bubble.UpdateLevel(transform);
                    if (moveValue > 0.0f) { animator.SetTrigger(Params.L2L3TR); }
                    else if (moveValue < 0.0f) { animator.SetTrigger(Params.L2L1TR); }
                    break;
                case States.L3:
                    bubble.UpdateLevel(transform);
                    if (moveValue > 0.0f) { animator.SetTrigger(Params.L3LBTR); }
                    if (moveValue < 0.0f) { animator.SetTrigger(Params.L3L2TR); }
                    break;
                case States.LB:
                    bubble.UpdateLevel(transform);
                    if (moveValue < 0.0f) { animator.SetTrigger(Params.LBL3TR); }
                    break;
            }

            // Entering a movement animator state sets transition to another value, so Confirm does
            // nothing while moving.
            if (confirmValue != 0.0f && Worldmap.transition == Transitions.S)
            {
                switch (Worldmap.State)
                {
                    case States.L1: Manager.Open(Menu.LOAD); break;
                    case States.L2: Manager.Open(Menu.LOAD); break;
                    case States.L3: Manager.Open(Menu.LOAD); break;
                    case States.LB: Manager.Open(Menu.LOAD); break;
                }
            }

            // When the state matched above, UpdateLevel has already shown the bubble this frame,
            // so here it is shown and then hidden within the same Update.
            if (Worldmap.transition != Transitions.S)
            {
                bubble.Hide();
            }

            if (returnValue > 0.0f)
            {
                Exit();
            }
        }

        public void Enable() { controls.Enable(); }
        public void Disable() { controls.Disable(); }

        private void Exit()
        {
            // Leaves through the BackToMain component on the Return panel, which loads the main
            // scene.
            Manager.panelReturn.GetComponent<BackToMain>().Load();
        }
    }
}

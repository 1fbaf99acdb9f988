// Stand-in for the world map scene (1), as its scripts (telrira.wm) look it up, with the panzer's
// animator controller asset built in code.
using TMPro;
using UnityEngine;
using UnityEngine.Animations;
using telrira.wm;

namespace UnityPlayer
{
    public static partial class BuildList
    {
        /// <summary>Where the clips leave the panzer at each level: L1, L2, L3, LB.</summary>
        public static readonly Vector3[] LevelMarkers = { new Vector3(0, 0, 0), new Vector3(20, 0, 0), new Vector3(40, 0, 10), new Vector3(60, 0, 10) };

        private static void Worldmap()
        {
            Obj("Main").AddComponent<Main>();

            GameObject panzer = Obj("PanzerCTR", null, LevelMarkers[0]);
            panzer.AddComponent<PanzerController>();
            panzer.AddComponent<Animator>().runtimeAnimatorController = PanzerAnimator();

            GameObject canvas = Obj("Canvas");
            GameObject panelLoad = Obj("Panel_Load", canvas);
            Load load = panelLoad.AddComponent<Load>();
            load.TMPYes = TextButton("TextTMP_Yes", panelLoad, "Yes", load.OnClick_Yes, load.GlowSelect, load.GlowDeselect);
            load.TMPNo = TextButton("TextTMP_No", panelLoad, "No", load.OnClick_No, load.GlowSelect, load.GlowDeselect);
            load.select = load.TMPYes.gameObject;
            panelLoad.SetActive(false);
            Obj("Panel_Return", canvas).AddComponent<BackToMain>();

            GameObject bubble = Obj("Bubble");
            bubble.AddComponent<Bubble>();
            Obj("SpriteBG", bubble).AddComponent<SpriteRenderer>();
            Text<TextMeshPro>(Obj("Text", bubble), "");

            EventSystem();
            Obj("Directional Light", null, new Vector3(0, 10, 0)).AddComponent<MapDLight>();
        }

        /// <summary>
        /// The machine carries Init and enters L1-LB on InitState 1-4; a level state goes to its
        /// moving state on the trigger named in Params, and a moving state reaches the next level
        /// after a second.
        /// </summary>
        private static AnimatorController PanzerAnimator()
        {
            var machine = new AnimatorController();
            machine.behaviours.Add(new Init());
            AnimatorState[] levels =
            {
                Level("L1", new StateL1(), 0), Level("L2", new StateL2(), 1), Level("L3", new StateL3(), 2), Level("LB", new StateLB(), 3)
            };
            for (int i = 0; i < levels.Length; i++)
                machine.entry.transitions.Add(new AnimatorTransition { to = levels[i], integer = "InitState", equals = i + 1 });
            Move(levels[0], levels[1], new TransitionL1L2(), Params.L1L2TR);
            Move(levels[1], levels[0], new TransitionL2L1(), Params.L2L1TR);
            Move(levels[1], levels[2], new TransitionL2L3(), Params.L2L3TR);
            Move(levels[2], levels[1], new TransitionL3L2(), Params.L3L2TR);
            Move(levels[2], levels[3], new TransitionL3LB(), Params.L3LBTR);
            Move(levels[3], levels[2], new TransitionLBL3(), Params.LBL3TR);
            return machine;
        }

        private static AnimatorState Level(string name, StateMachineBehaviour behaviour, int marker)
        {
            var state = new AnimatorState { name = name, position = LevelMarkers[marker] };
            state.behaviours.Add(behaviour);
            return state;
        }

        private static void Move(AnimatorState from, AnimatorState to, StateMachineBehaviour behaviour, string trigger)
        {
            var moving = new AnimatorState { name = from.name + "to" + to.name };
            moving.behaviours.Add(behaviour);
            moving.transitions.Add(new AnimatorTransition { to = to, exitTime = 1f });
            from.transitions.Add(new AnimatorTransition { to = moving, trigger = trigger });
        }
    }
}

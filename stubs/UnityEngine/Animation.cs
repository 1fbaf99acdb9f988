// Stand-in for Unity's Animator and animator controller asset: states carrying
// StateMachineBehaviours, and transitions on a trigger, an integer equal to a value, or a time in
// the state. A trigger stays set until a transition takes it.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public Animations.AnimatorController runtimeAnimatorController;
        private readonly HashSet<string> triggers = new HashSet<string>();
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        private Animations.AnimatorState current;
        private float timeInState;

        public void SetTrigger(string name) => triggers.Add(name);
        public void SetInteger(string name, int value) => integers[name] = value;

        /// <summary>Enters the machine on its first step (its own behaviours first), then takes the first transition that holds.</summary>
        internal void Step(float dt)
        {
            Animations.AnimatorController machine = runtimeAnimatorController;
            if (machine == null) return;
            if (current == null)
            {
                foreach (StateMachineBehaviour b in machine.behaviours)
                    b.OnStateEnter(this, new AnimatorStateInfo(), 0);
                current = machine.entry;
            }
            timeInState += dt;
            foreach (Animations.AnimatorTransition t in current.transitions)
            {
                if (t.trigger != null && !triggers.Contains(t.trigger)) continue;
                if (t.integer != null && (!integers.TryGetValue(t.integer, out int v) || v != t.equals)) continue;
                if (timeInState < t.exitTime) continue;
                if (t.trigger != null) triggers.Remove(t.trigger);
                current = t.to;
                timeInState = 0;
                if (current.position is Vector3 p) transform.position = p;
                foreach (StateMachineBehaviour b in current.behaviours)
                    b.OnStateEnter(this, new AnimatorStateInfo(), 0);
                break;
            }
        }
    }
}

namespace UnityEngine.Animations
{
    /// <summary>The animator controller asset: the machine's own behaviours, its entry and its states.</summary>
    public class AnimatorController
    {
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public readonly AnimatorState entry = new AnimatorState { name = "Entry" };
    }

    public class AnimatorState
    {
        public string name;
        /// <summary>Where the state's clip leaves the object, if it moves it.</summary>
        public Vector3? position;
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public readonly List<AnimatorTransition> transitions = new List<AnimatorTransition>();
    }

    /// <summary>Taken when all its set conditions hold: the trigger is set, the integer equals the value, the time in the state is reached.</summary>
    public class AnimatorTransition
    {
        public AnimatorState to;
        public string trigger;
        public string integer;
        public int equals;
        public float exitTime;
    }
}

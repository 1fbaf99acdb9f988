// Stand-in for the Unity player's input and screen: runs frames, turns typed commands into the
// UI selection, clicks and input actions a player would make, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityPlayer
{
    /// <summary>One run of the game from scene 0: takes command lines and writes to the output.</summary>
    public class Session
    {
        private readonly TextWriter output;

        static Session()
        {
            SceneManager.sceneLoaded += (scene, mode) => Engine.Log("scene " + scene.buildIndex);
        }

        public Session(TextWriter output)
        {
            this.output = output;
            Engine.Reset();
            Engine.output = output;
            // Unity's SceneManager has no scenesInBuild and reads the scene list from the build
            // settings. Here the list is the BuildList builder array, and each index serves as the
            // build index.
            SceneManager.scenesInBuild = BuildList.Scenes;
            Load(0);
        }

        public bool Quit => Engine.quit;

        public void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                if (Quit) return;
                try { Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
                catch (FormatException) { output.WriteLine("bad number in: " + line); }
                catch (IndexOutOfRangeException) { output.WriteLine("missing argument in: " + line); }
            }
        }

        private void Command(string[] w)
        {
            if (w.Length == 0) return;
            switch (w[0])
            {
                case "frames":
                    for (int i = int.Parse(w[1]); i > 0 && !Quit; i--) Engine.Frame();
                    break;
                case "select":
                    Find<Selectable>(w[1])?.Select();
                    break;
                case "click":
                    if (w.Length > 1 && Find<Selectable>(w[1]) is Selectable s) s.Select();
                    else if (w.Length > 1) break;
                    Submit();
                    break;
                case "toggle":
                    if (Find<Toggle>(w[1]) is Toggle toggle) toggle.isOn = !toggle.isOn;
                    break;
                case "choose":
                    if (Find<TMP_Dropdown>(w[1]) is TMP_Dropdown dropdown) dropdown.value = int.Parse(w[2]);
                    break;
                case "press":
                case "release":
                    Input(w[0], w[1], new Vector2(w[0] == "press" ? 1 : 0, 0));
                    break;
                case "move":
                    Input(w[0], "Move", new Vector2(float.Parse(w[1]), w.Length > 2 ? float.Parse(w[2]) : 0));
                    break;
                case "scene":
                    Load(int.Parse(w[1]));
                    break;
                case "seed":
                    UnityEngine.Random.InitState(int.Parse(w[1]));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    output.WriteLine("unknown command " + w[0]);
                    break;
            }
        }

        /// <summary>Loads a scene at once, as opening it in the editor would.</summary>
        private static void Load(int index)
        {
            SceneManager.LoadScene(index);
            Engine.EndOfFrame();
        }

        private T Find<T>(string name) where T : Component
        {
            foreach (GameObject go in Engine.ActiveObjects())
                if (go.name == name && go.GetComponent<T>() is T found) return found;
            output.WriteLine("no " + typeof(T).Name + " named " + name);
            return null;
        }

        /// <summary>The submit key on the selection: a button clicks, a toggle flips.</summary>
        private void Submit()
        {
            GameObject selected = EventSystem.current?.currentSelectedGameObject;
            if (!selected || !selected.activeInHierarchy) output.WriteLine("nothing selected");
            else if (selected.GetComponent<Button>() is Button button) button.onClick.Invoke();
            else if (selected.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = !toggle.isOn;
        }

        /// <summary>
        /// In the world map the actions are PanzerController.controls; in a level they reach the
        /// player tank's On(Action) handlers as PlayerInput sends them: a press started then performed,
        /// a release canceled.
        /// </summary>
        private void Input(string verb, string action, Vector2 value)
        {
            if (UnityEngine.Object.FindObjectOfType<Player>() is Player player)
            {
                MethodInfo handler = typeof(Player).GetMethod("On" + action, new[] { typeof(InputAction.CallbackContext) });
                if (handler == null) { output.WriteLine("no action " + action); return; }
                bool none = verb == "release" || (verb == "move" && value == Vector2.zero);
                if (verb == "press") handler.Invoke(player, new object[] { new InputAction.CallbackContext(InputActionPhase.Started, value) });
                // Unity's InputAction.CallbackContext has no public constructor. This stub builds
                // a context from a phase and a value only, with no action or device control behind
                // it.
                var context = new InputAction.CallbackContext(none ? InputActionPhase.Canceled : InputActionPhase.Performed, none ? Vector2.zero : value);
                handler.Invoke(player, new object[] { context });
            }
            else if (UnityEngine.Object.FindObjectOfType<telrira.wm.PanzerController>() != null)
            {
                PropertyInfo control = typeof(telrira.wm.PanzerControls.WorldmapActions).GetProperty(action);
                if (control == null) { output.WriteLine("no action " + action); return; }
                ((InputAction)control.GetValue(telrira.wm.PanzerController.controls.Worldmap)).SetValue(value);
            }
            else output.WriteLine("no input in this scene");
        }

        /// <summary>Prints the build index, then the active objects as an indented tree.</summary>
        private void Show()
        {
            output.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
            foreach (GameObject root in Engine.ActiveObjects())
                if (root.transform.parent == null) Show(root, 0);
        }

        private void Show(GameObject go, int depth)
        {
            var line = new List<string> { new string(' ', depth * 2) + go.name };
            if (go.tag != "Untagged") line.Add("[" + go.tag + "]");
            if (go.GetComponent<Rigidbody>() != null || go.GetComponent<NavMeshAgent>() != null
                || go.GetComponent<Animator>()?.runtimeAnimatorController != null)
                line.Add("at " + go.transform.position);
            string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TMP_Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
            if (text != null) line.Add("\"" + text + "\"");
            if (go.GetComponent<TMP_Text>() is TMP_Text tmp && tmp.fontSharedMaterial.IsKeywordEnabled(ShaderUtilities.Keyword_Glow))
                line.Add("glow");
            if (EventSystem.current?.currentSelectedGameObject == go) line.Add("selected");
            if (go.GetComponent<Toggle>() is Toggle toggle) line.Add(toggle.isOn ? "on" : "off");
            if (go.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown) line.Add("value " + dropdown.options[dropdown.value].text);
            if (go.GetComponent<BaseTank>() is BaseTank tank) line.Add("hp " + tank.GetHP() + "/" + tank.GetMaxHP());
            output.WriteLine(string.Join(" ", line));
            for (int i = 0; i < go.transform.childCount; i++)
                if (go.transform.GetChild(i).gameObject.activeSelf) Show(go.transform.GetChild(i).gameObject, depth + 1);
        }
    }
}

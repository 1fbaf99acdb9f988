// Stand-in for the Unity build settings and scene assets: one builder a build index, each
// creating in code the objects, names, tags, components, field values and event wiring that the
// scene holds. Art (meshes, sprites, sounds, fonts) is a blank placeholder or a named clip.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityPlayer
{
    public static partial class BuildList
    {
        /// <summary>0 main menu, 1 world map, 2-4 levels L1-L3, 5 boss level LB, 6 loading screen, 7 waypoint demo.</summary>
        public static readonly Action[] Scenes = { MainMenu, Worldmap, Level, Level, Level, BossLevel, LoadingScreen, WaypointDemo };

        private static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, string tag = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent.transform;
            go.transform.localPosition = position;
            if (tag != null) go.tag = tag;
            return go;
        }

        private static GameObject Box(string name, GameObject parent, Vector3 position, Vector3 size, string tag = null, bool trigger = false)
        {
            GameObject go = Obj(name, parent, position, tag);
            Collider box = go.AddComponent<Collider>();
            box.size = size;
            box.isTrigger = trigger;
            return go;
        }

        private static T Text<T>(GameObject go, string text) where T : TMP_Text
        {
            T tmp = go.AddComponent<T>();
            tmp.text = text;
            return tmp;
        }

        private static Text Label(string name, GameObject parent, string text = "")
        {
            Text label = Obj(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        /// <summary>A selectable whose select and deselect events an EventTrigger passes to the listeners.</summary>
        private static T Selectable<T>(string name, GameObject parent, UnityAction select, UnityAction deselect) where T : Selectable
        {
            GameObject go = Obj(name, parent);
            EventTrigger trigger = go.AddComponent<EventTrigger>();
            foreach ((EventTriggerType type, UnityAction call) in new[] { (EventTriggerType.Select, select), (EventTriggerType.Deselect, deselect) })
            {
                if (call == null) continue;
                var entry = new EventTrigger.Entry { eventID = type };
                entry.callback.AddListener(data => call());
                trigger.triggers.Add(entry);
            }
            return go.AddComponent<T>();
        }

        private static Button Button(string name, GameObject parent, UnityAction click, UnityAction select = null, UnityAction deselect = null)
        {
            Button button = Selectable<Button>(name, parent, select, deselect);
            button.onClick.AddListener(click);
            return button;
        }

        /// <summary>A button showing a TextMesh Pro text with its own font material, for the glow.</summary>
        private static TextMeshProUGUI TextButton(string name, GameObject parent, string text, UnityAction click, UnityAction select, UnityAction deselect)
        {
            return Text<TextMeshProUGUI>(Button(name, parent, click, select, deselect).gameObject, text);
        }

        private static GameObject EventSystem()
        {
            GameObject go = Obj("EventSystem");
            go.AddComponent<EventSystem>();
            return go;
        }

        private static AudioSource Sound(string name, GameObject parent)
        {
            AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
            source.clip = new AudioClip(name);
            return source;
        }
    }
}

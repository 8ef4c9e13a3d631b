// Stand-in for UnityEngine.Animator (Unity engine): remembers its parameters and plays the clips its
// view lists, firing their events as Unity's animation events do. View members: `default` (the clip
// played on enable, looping) and `clips` = `name:length[:Method(arg)@time...]|...`. A clip plays on
// SetTrigger(name), SetBool/SetInteger(name, true/non-zero); a clip named `!name` plays on
// SetBool/SetInteger(name, false/0). Only a change of a bool/int starts a clip. A clip that is not the
// default returns to the default when it ends. Turned off and on again, it starts over with its
// parameters unset, as Unity's Animator does (keepAnimatorStateOnDisable off). Each clip shows the
// object's own sprite (the one its SpriteRenderer held when the Animator first played), as the
// sprite curves of Unity's clips put it back after code cleared it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string @default = "", clips = "";
        public float speed = 1;

        class Event { public float time; public string method; public object arg; }
        class Clip { public string name; public float length; public List<Event> events = new List<Event>(); }

        [NonSerialized] Dictionary<string, Clip> parsed;
        [NonSerialized] Dictionary<string, object> parameters;
        [NonSerialized] Clip current;
        [NonSerialized] float time;
        [NonSerialized] int nextEvent;
        [NonSerialized] bool requested, artTaken;
        [NonSerialized] Sprite art;

        Dictionary<string, object> Params => parameters ??= new Dictionary<string, object>();
        Dictionary<string, Clip> Clips => parsed ??= Parse(clips);

        static Dictionary<string, Clip> Parse(string text)
        {
            var d = new Dictionary<string, Clip>();
            foreach (var part in (text ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries))
            {
                var f = part.Split(':');
                var c = new Clip { name = f[0].Trim(), length = f.Length > 1 ? float.Parse(f[1], CultureInfo.InvariantCulture) : 0 };
                foreach (var e in f.Skip(2))
                {
                    int at = e.LastIndexOf('@'), open = e.IndexOf('(');
                    string call = at < 0 ? e : e.Substring(0, at);
                    var ev = new Event { time = at < 0 ? 0 : float.Parse(e.Substring(at + 1), CultureInfo.InvariantCulture) };
                    ev.method = (open < 0 ? call : call.Substring(0, open)).Trim();
                    if (open >= 0) ev.arg = Arg(call.Substring(open + 1).TrimEnd().TrimEnd(')').Trim());
                    c.events.Add(ev);
                }
                c.events = c.events.OrderBy(x => x.time).ToList();
                d[c.name] = c;
            }
            return d;
        }
        static object Arg(string s)
        {
            if (s.Length == 0) return null;
            if (s.StartsWith("\"")) return s.Trim('"');
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
            if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
            return s;
        }

        void Start(string name)
        {
            if (name == null || !Clips.TryGetValue(name, out var c)) return;
            current = c; time = 0; nextEvent = 0; requested = true;
            var r = GetComponent<SpriteRenderer>();
            if (r && artTaken) r.sprite = art;
            else if (r) (art, artTaken) = (r.sprite, true);
        }
        void Changed(string name, object value, bool on)
        {
            bool same = Params.TryGetValue(name, out var old) && old.Equals(value);
            Params[name] = value;
            if (!same) Start(on ? name : "!" + name);
        }

        public void SetTrigger(string name) => Start(name);
        public void SetBool(string name, bool value) => Changed(name, value, value);
        public void SetInteger(string name, int value) => Changed(name, value, value != 0);
        public void SetFloat(string name, float value) => Params[name] = value;

        internal override void EngineUpdate()
        {
            if (enabledAnew && !requested) { parameters = null; Start(@default); }
            requested = false;
            if (current == null) return;
            time += Time.deltaTime * speed;
            var clip = current;
            while (nextEvent < clip.events.Count && clip.events[nextEvent].time <= time + 1e-4f)
            {
                var e = clip.events[nextEvent++];
                Engine.Send(gameObject, e.method, e.arg);
                if (current != clip || destroyed) return;
            }
            if (time + 1e-4f < clip.length || (clip.length <= 0 && clip.name == @default)) return;
            if (clip.name == @default) { time -= clip.length; nextEvent = 0; }
            else { current = null; Start(@default); requested = false; }
        }
    }
}

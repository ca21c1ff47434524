// The player at the keyboard: the start reads one command a line from its standard input and hands it to the
// engine stand-in's input, as a player's taps and typing reach the screens' own buttons and fields.
//   click NAME            tap the object NAME (a name, the end of its path "Board/button_" or its whole path; the
//                         rest of the line, so that a name may hold spaces, as an array's "items_ (0)"; a path part
//                         may name one of several of its name under one parent by its place, from 1: "Row(Clone)[4]/Go")
//   type NAME TEXT        type TEXT into the input field NAME
//   wait SECONDS          let the game run that long
//   until NAME [SECONDS]  wait until an object NAME is on screen (30 s at most)
//   screen                print the buttons, fields and texts on screen
//   quit                  quit the game
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public sealed class Player
    {
        readonly BlockingCollection<string> lines_ = new BlockingCollection<string>();
        string waitFor_;
        float waitUntil_ = -1f;

        public Player(System.IO.TextReader input)
        {
            new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null) lines_.Add(line);
            }) { IsBackground = true }.Start();
        }

        // Before each frame: a command is taken once the one before it has finished waiting.
        public void BeforeFrame()
        {
            if (waitUntil_ >= 0f)
            {
                if (Time.realtimeSinceStartup < waitUntil_ && (waitFor_ == null || Find(waitFor_) == null)) return;
                if (waitFor_ != null) Console.WriteLine(Find(waitFor_) != null ? "> on screen: " + waitFor_ : "> not on screen: " + waitFor_);
                waitUntil_ = -1f;
                waitFor_ = null;
            }
            string line;
            if (lines_.TryTake(out line)) Do(line.Trim());
        }

        void Do(string line)
        {
            string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            if (words[0] == "click" && words.Length > 1) words = new[] { words[0], line.Substring(words[0].Length).Trim() };
            GameObject target = words.Length > 1 ? Find(words[1]) : null;
            switch (words[0])
            {
                case "click":
                case "type":
                    if (target == null) { Console.WriteLine("> not on screen: " + (words.Length > 1 ? words[1] : "")); return; }
                    Console.WriteLine("> " + words[0] + " " + Path(target.transform));
                    if (words[0] == "click") Input.SimulateClick(target);
                    else Input.SimulateTyping(target, words.Length > 2 ? words[2] : "");
                    return;
                case "wait":
                    waitUntil_ = Time.realtimeSinceStartup + float.Parse(words[1]);
                    return;
                case "until":
                    waitFor_ = words[1];
                    waitUntil_ = Time.realtimeSinceStartup + (words.Length > 2 ? float.Parse(words[2]) : 30f);
                    return;
                case "screen":
                    Console.WriteLine(Screen());
                    return;
                case "quit":
                    Application.Quit();
                    return;
            }
            Console.WriteLine("> unknown command: " + line);
        }

        // The object on screen (active) with this name, path end or whole path; of several, the one made last (on top).
        // A path part may name one of several objects of that name under one parent by its place among them, from 1
        // in their order there: "CountDownAllBoradCell(Clone)[4]/GotoBtn".
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            Match[] places = parts.Select(part => Regex.Match(part, @"^(.+)\[(\d+)\]$")).ToArray();
            string path = string.Join("/", parts.Select((part, i) => places[i].Success ? places[i].Groups[1].Value : part));
            return UnityEngine.Object.FindObjectsOfType<Transform>()
                .Where(t => ("/" + Path(t)).EndsWith("/" + path) && AtPlaces(t, places))
                .OrderBy(t => t.GetInstanceID()).Select(t => t.gameObject).LastOrDefault();
        }

        // Whether t and its parents stand at the places that the path's parts name, the last part being t.
        static bool AtPlaces(Transform t, Match[] places)
        {
            for (int i = places.Length - 1; i >= 0 && t != null; i--, t = t.parent)
                if (places[i].Success && Place(t) != int.Parse(places[i].Groups[2].Value)) return false;
            return true;
        }

        // Its place among the objects of its name under its parent, from 1.
        static int Place(Transform t)
        {
            if (t.parent == null) return 1;
            int place = 0;
            for (int i = 0; i <= t.GetSiblingIndex(); i++)
                if (t.parent.GetChild(i).name == t.name) place++;
            return place;
        }

        // The buttons and fields on screen, and what the texts show.
        public static string Screen()
        {
            var shown = UnityEngine.Object.FindObjectsOfType<Selectable>().Where(s => s.IsInteractable())
                .Select(s => s.GetType().Name.ToLowerInvariant() + " " + Path(s.transform))
                .Concat(UnityEngine.Object.FindObjectsOfType<Text>().Where(t => !string.IsNullOrEmpty(t.text))
                    .Select(t => "text " + Path(t.transform) + ": " + t.text.Replace("\n", " ")));
            return string.Join("\n", shown.OrderBy(s => s));
        }

        static string Path(Transform t)
        {
            return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
        }
    }
}

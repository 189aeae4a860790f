using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using RootMotion.Demos;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// A player's actions, one a line, as the host reads them; tests drive the game through the same calls.
    /// </summary>
    public static class Commands
    {
        public static string Run(string line)
        {
            // Removing empty entries lets repeated spaces between words parse the same as single
            // ones.
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            // Null when only the command word is given; Find then matches no object and throws.
            var arg = words.Length > 1 ? words[1] : null;
            switch (words[0])
            {
                case "click":
                    var button = Find<Button>(arg);
                    // A disabled button is reported and never invoked.
                    if (!button.interactable) return arg + " is disabled";
                    button.onClick.Invoke();
                    Player.Frame();
                    return "clicked " + arg;
                case "toggle":
                    // Any word other than "on" turns the toggle off; a missing third word throws.
                    Find<Toggle>(arg).isOn = words[2] == "on";
                    Player.Frame();
                    return arg + " " + words[2];
                case "slider":
                    Find<Slider>(arg).value = Number(words[2]);
                    Player.Frame();
                    return arg + " = " + words[2];
                case "swipe":
                    // Anything other than "left" swipes right, always by 200 pixels.
                    Swipe(arg == "left" ? -200f : 200f);
                    return "swiped " + arg;
                case "tap":
                    // With two numbers the tap lands there; otherwise at the screen centre, e.g.
                    // (960, 540) on 1920×1080.
                    Tap(words.Length > 2 ? new Vector2(Number(arg), Number(words[2])) : new Vector2(Screen.width / 2f, Screen.height / 2f));
                    return "tapped";
                case "key":
                    // The key name is matched ignoring case; an unknown name throws.
                    Player.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                    return "pressed " + arg;
                case "wait":
                    Player.Run(Number(arg));
                    return "waited " + arg + " s";
                case "scene":
                    // LoadScene completes only on a later frame, so frames run before the active
                    // scene's name is read.
                    SceneManager.LoadScene(arg);
                    Player.Frame();
                    Player.Frame();
                    return "scene " + SceneManager.GetActiveScene().name;
                case "show":
                    return Show();
            }
            return "unknown command: " + words[0];
        }

        /// <summary>
        /// Invariant culture makes "0.5" parse the same whatever the machine's locale.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static T Find<T>(string name) where T : Component
        {
            // Only active objects that carry the component count, and the first one with the name
            // wins.
            var go = Player.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponent<T>() != null);
            if (go == null) throw new ArgumentException("no active " + typeof(T).Name + " named " + name);
            return go.GetComponent<T>();
        }

        public static void Tap(Vector2 at)
        {
            // Began and Ended each get a frame of their own so input code sees both phases.
            Player.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
            Player.Frame();
            Player.SetTouches(new Touch { position = at, phase = TouchPhase.Ended });
            Player.Frame();
            // Clearing the touches stops the last Ended touch from being seen again on later
            // frames.
            Player.SetTouches();
        }

        public static void Swipe(float dx)
        {
            var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Player.SetTouches(new Touch { position = start, phase = TouchPhase.Began });
            Player.Frame();
            // Only the Moved touch carries a delta, and it equals the whole offset.
            Player.SetTouches(new Touch { position = start + new Vector2(dx, 0f), deltaPosition = new Vector2(dx, 0f), phase = TouchPhase.Moved });
            Player.Frame();
            Player.SetTouches(new Touch { position = start + new Vector2(dx, 0f), phase = TouchPhase.Ended });
            Player.Frame();
            Player.SetTouches();
        }

        /// <summary>
        /// One decimal in invariant culture, e.g. 3 gives "3.0" on any locale.
        /// </summary>
        static string X(Transform t) => t.position.x.ToString("F1", CultureInfo.InvariantCulture);

        static string Xs(IEnumerable transforms) => string.Join(", ", transforms.Cast<Transform>().Select(X));

        static string Show()
        {
            var lines = "scene: " + SceneManager.GetActiveScene().name;
            var game = GameController.Instance;
            if (game != null)
            {
                var line = game.peopleLineController;
                var robot = line.GetMoreImportantObject();
                lines += "\nmatch: " + (game.IsGameStarted ? game.IsPaused ? "paused" : "running" : "not running")
                         + "\nline: " + line.GetObjectsCountInTheLine()
                         // the line's members left to right, the robot marked
                         + "\nline at: " + string.Join(", ", Player.Objects.Select(g => (g, at: line.GetPositionInTheLine(g))).Where(p => p.at > 0)
                             .OrderBy(p => p.at).Select(p => X(p.g.transform) + (p.g == robot ? " robot" : "")));
            }
            var chain = UnityEngine.Object.FindObjectOfType<Controller>();
            if (chain != null) // each side nearest the robot first
                lines += "\nrobot at: " + X(chain.Robot) + "\ngrandmas at: left " + Xs(chain.GrandmasLeftHand) + "; right " + Xs(chain.GrandmasRightHand);
            var brivilio = UnityEngine.Object.FindObjectOfType<BrivilioController>();
            if (brivilio != null) // grandmas numbered as they came; each HoldingHands rig as its right-hand and left-hand character
            {
                var grandmas = GameObject.Find("GrandmaKids").transform.Cast<Transform>().ToList();
                // Grandmas are numbered from 1 in child order; a rig character outside GrandmaKids
                // and not the robot shows as grandma 0.
                string Who(FullBodyBipedIK ik) => ik.transform == brivilio.Robot ? "robot" : "grandma " + (grandmas.IndexOf(ik.transform) + 1);
                lines += "\nrobot at: " + X(brivilio.Robot) + "\ngrandmas at: " + Xs(grandmas)
                    + "\nhands: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<HoldingHands>().Select(h => Who(h.rightHandChar) + " - " + Who(h.leftHandChar)));
            }
            var counters = UnityEngine.Object.FindObjectOfType<Counters>();
            if (counters != null)
                lines += "\nmeters: " + (int)counters.Meters + "\npoints: " + counters.Points + "\nkids: " + counters.Kids + "\ncoins: " + counters.CollectedCoins;
            lines += "\ncurrency: " + UserData.Currency;
            if (game != null && game.IsGameStarted) // where to tap an obstacle: its screen point
                lines += "\nobstacles at: " + string.Join(", ", Shooter.Instance.ObstaclesOnScene.Select(o => Camera.main.WorldToScreenPoint(o.transform.position)).Where(p => p.z > 0).Select(p => FormattableString.Invariant($"{p.x:F0} {p.y:F0}")));
            // The menu hides a popup by moving it twice the screen height off (MenuManager's moveBack) rather than deactivating it.
            var panels = Player.Objects.Where(g => g.activeInHierarchy && (g.name.StartsWith("Panel") || g.name.StartsWith("Popup"))
                && !(g.transform is RectTransform r && Math.Abs(r.anchoredPosition.y) >= 2 * Screen.height)).Select(g => g.name);
            return lines + "\nopen: " + string.Join(", ", panels);
        }
    }
}

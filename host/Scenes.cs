using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scenes in build order, each built in code as a scene file would lay it out.
    /// </summary>
    public static partial class Scenes
    {
        public static void Start(string prefsPath)
        {
            Player.Reset();
            Player.PlayerPrefsPath = prefsPath;
            Player.RegisterLayer(TagsAndNamesHolder.OBSTACLE_LAYER_NUMBER, TagsAndNamesHolder.OBSTACLE_LAYER);
            Player.RegisterScene("Loading", BuildLoading);
            Player.RegisterScene("game", BuildGame);
            Player.RegisterScene("Controller", BuildController);
            Player.RegisterScene("Brivilio", BuildBrivilio);
            Player.LoadFirstScene();
            Player.Frame();
            Player.Frame();
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene that the app's Unity scene holds: the objects and child names that the
/// scripts look up, their components and the inspector fields wired. Art is left out.
/// </summary>
public static class Scene
{
    public static GameObject Build()
    {
        // Reset comes first because each GameObject constructor registers itself in
        // Engine.objects; resetting after building would drop the whole scene from the frame loop.
        Engine.Reset();
        GameObject scene = new GameObject("Scene");

        GameObject canvas = Child(scene, "Canvas");
        PanelControy panels = canvas.AddComponent<PanelControy>();
        panels.LoadPanel = Hidden(canvas, "LoadPanel");
        panels.LoadPanel.AddComponent<LoadAnima>().loadImg = Child(panels.LoadPanel, "LoadImg").transform;
        panels.TSPanel = Hidden(canvas, "TSPanel");
        panels.TSPanel.AddComponent<ClosePanel>();
        Label(panels.TSPanel, "ShowText");
        panels.MRYLPanel = Child(canvas, "MRYLPanel");

        // CGPanel's labels hang under shared parents made once by the first path: ShowTPanel is
        // created by the LeveText path and reused by every later ShowTPanel path.
        GameObject cg = panels.CGPanel = Child(canvas, "CGPanel");
        cg.AddComponent<GameControy>();
        Label(cg, "ShowTPanel/PanelCG/LeveText");
        Child(cg, "ShowTPanel/PanelLB");
        Label(cg, "ShowTPanel/dicTime");
        ShowTextControy texts = cg.AddComponent<ShowTextControy>();
        texts.ShowText = Label(cg, "ShowTPanel/ShowText");
        texts.SpeekText = Label(cg, "ShowTPanel/SpeekText");
        texts.zsSpeekText = Label(cg, "ShowTPanel/zsSpeekText");
        texts.ErrorText = Label(cg, "ShowTPanel/ErrorText");
        GameObject pass = Hidden(cg, "PassLevePanel");
        for (int i = 1; i <= 3; i++)
            Child(pass, "XX/Star" + i);
        GameObject speek = Child(cg, "BtnsPanel/SpeekBtn");
        speek.AddComponent<Button>();
        speek.AddComponent<SpeekControly>();
        Child(cg, "BtnsPanel/PlaySpeekBtn").AddComponent<Button>();
        Child(cg, "BtnsPanel/StudySpeekBtn").AddComponent<Button>();
        Hidden(cg, "GameOverPanel");
        // This LBPanel is a child of CGPanel, not the canvas-level LBPanel made below, since Child
        // looks names up only under the parent it is given.
        Label(cg, "LBPanel/OverText");

        GameObject lb = panels.LBPanel = Child(canvas, "LBPanel");
        lb.AddComponent<LBControy>();
        // Five rows of Title, Body and ID labels under ListPanel, fifteen Text components in all.
        for (int i = 1; i <= 5; i++)
        {
            foreach (string text in new[] { "Title", "Body", "ID" })
                Label(lb, "ListPanel/Row" + i + "/" + text);
        }
        // The host's type command reaches this field by the path Canvas/LBPanel/InputField.
        Child(lb, "InputField").AddComponent<InputField>();
        Label(lb, "YMNumber");
        Label(lb, "TopPanel/dicTime");

        GameObject sj = panels.SJPanel = Child(canvas, "SJPanel");
        sj.AddComponent<SJControy>();
        foreach (string text in new[] { "dicTime", "GoLevel/Text", "MaxLevel/Text", "MaxScor/Text", "MinLeve/Text", "MinScor/Text" })
            Label(sj, text);

        panels.GYPanel = Child(canvas, "GYPanel");
        panels.LYPanel = Hidden(canvas, "LYPanel");
        Label(panels.LYPanel, "Timeer");

        GameObject main = Child(scene, "Main");
        main.AddComponent<ReadTxt>();
        main.AddComponent<BDYYControly>();
        main.AddComponent<CallAdmob>();
        main.AddComponent<CallUnity>();
        // LevelContoly's nInput is a separate InputField on a Main child, reachable as
        // Main/LevelInput.
        main.AddComponent<LevelContoly>().nInput = Child(main, "LevelInput").AddComponent<InputField>();

        GameObject demo = Child(scene, "Demo");
        Basics basics = demo.AddComponent<Basics>();
        basics.cubeA = Child(demo, "CubeA").transform;
        basics.cubeB = Child(demo, "CubeB").transform;
        demo.AddComponent<Sequences>().target = Child(demo, "Target").transform;
        return scene;
    }

    /// <summary>
    /// Finds or makes the object at the '/'-separated path below parent.
    /// </summary>
    static GameObject Child(GameObject parent, string path)
    {
        // Transform.Find sees inactive children too, so a path through a Hidden object is reused
        // rather than duplicated; a missing name gets a new object parented at that point, and the
        // loop then descends into it.
        Transform t = parent.transform;
        foreach (string name in path.Split('/'))
        {
            Transform child = t.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.SetParent(t);
            }
            t = child;
        }
        return t.gameObject;
    }

    /// <summary>
    /// Only the object at the end of the path is deactivated; any intermediate objects made on the
    /// way stay active.
    /// </summary>
    static GameObject Hidden(GameObject parent, string path)
    {
        GameObject hidden = Child(parent, path);
        hidden.SetActive(false);
        return hidden;
    }

    /// <summary>
    /// Each call adds another Text, so labelling one path twice leaves two on it, and GetComponent
    /// returns the first.
    /// </summary>
    static Text Label(GameObject parent, string path) => Child(parent, path).AddComponent<Text>();
}

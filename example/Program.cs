// The example host: builds the scene, runs its frames at a fixed step and takes the player's
// actions from standard input, one a line, printing the screen after each.
//   Class.Method [arguments]   a tap on the button wired to that handler (a GameObject by its path)
//   type PATH TEXT             types TEXT into the InputField at PATH
//   wait SECONDS               lets game time pass
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

GameObject scene = Scene.Build();
Engine.Run(Engine.step);
Print(scene.transform, string.Empty);
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try
    {
        Act(line.Trim());
    }
    catch (Exception e)
    {
        Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
    }
    Engine.Run(Engine.step);
    Print(scene.transform, string.Empty);
}

void Act(string action)
{
    string[] words = action.Split(' ', 3);
    if (words[0] == "wait")
    {
        Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        return;
    }
    if (words[0] == "type")
    {
        scene.transform.Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : string.Empty;
        return;
    }
    string[] handler = words[0].Split('.');
    Type type = typeof(PanelControy).Assembly.GetType(handler[0]);
    MethodInfo method = type.GetMethod(handler[1]);
    ParameterInfo[] parameters = method.GetParameters();
    string[] given = action.Split(' ', parameters.Length + 1).Skip(1).ToArray();
    object[] args = parameters.Select((p, i) => p.ParameterType == typeof(GameObject)
        ? scene.transform.Find(given[i]).gameObject
        : Convert.ChangeType(given[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
    object result = method.Invoke(Find(scene.transform, type), args);
    if (result != null)
        Console.WriteLine(words[0] + " answers " + result);
}

Component Find(Transform t, Type type)
{
    Component found = t.gameObject.GetComponent(type);
    for (int i = 0; found == null && i < t.childCount; i++)
        found = Find(t.GetChild(i), type);
    return found;
}

// The renderer's part: each Text and InputField active in the hierarchy, and each locked Button.
void Print(Transform t, string path)
{
    if (!t.gameObject.activeSelf)
        return;
    path += t.gameObject.name;
    Text text = t.GetComponent<Text>();
    if (text != null)
        Console.WriteLine(path + ": " + text.text);
    InputField input = t.GetComponent<InputField>();
    if (input != null)
        Console.WriteLine(path + ": [" + input.text + "]");
    Button button = t.GetComponent<Button>();
    if (button != null && !button.interactable)
        Console.WriteLine(path + " (locked)");
    for (int i = 0; i < t.childCount; i++)
        Print(t.GetChild(i), path + "/");
}

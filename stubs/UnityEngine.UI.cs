// A stand-in for the Unity engine's UI, which does not run here.
namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text;
}

public class Button : Behaviour { }

public class Toggle : Behaviour
{
    public bool interactable = true;
}

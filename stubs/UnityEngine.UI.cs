// Stand-in for Unity UI: the health bar Image and the Kick and Punch Buttons.
namespace UnityEngine.UI;

public class Image : Behaviour
{
    public float fillAmount = 1f;
}

public class Button : Behaviour
{
    public bool interactable = true;
}

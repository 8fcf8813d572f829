// Stand-in for EZ GUI's UIManager: the one input manager; while blockInput is set no control takes input.
using UnityEngine;

public class UIManager : MonoBehaviour
{
    static UIManager s_Instance;
    public bool blockInput;

    public static UIManager instance
    {
        get { return s_Instance; }
    }

    void Awake()
    {
        s_Instance = this;
    }
}

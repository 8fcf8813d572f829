// Stand-in for PlayMaker's named FSM variables (FsmInt, FsmFloat, FsmBool, FsmString, FsmGameObject, FsmVector3) and FsmOwnerDefault.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    // A variable with a Name is the FSM's variable of that name; without one it is the action's own value.
    public abstract class NamedVariable
    {
        public string Name;

        internal NamedVariable Copy()
        {
            return (NamedVariable)MemberwiseClone();
        }
    }

    public class FsmInt : NamedVariable
    {
        public int Value { get; set; }
    }

    public class FsmFloat : NamedVariable
    {
        public float Value { get; set; }
    }

    public class FsmBool : NamedVariable
    {
        public bool Value { get; set; }
        public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
    }

    public class FsmString : NamedVariable
    {
        public string Value { get; set; }
        public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
    }

    public class FsmGameObject : NamedVariable
    {
        public GameObject Value { get; set; }
    }

    public class FsmVector3 : NamedVariable
    {
        public Vector3 Value { get; set; }
    }

    // An action's target: its FSM's owner.
    public class FsmOwnerDefault
    {
    }
}

// Stand-in for PlayMaker's action attributes (ActionCategory, Tooltip, RequiredField, CheckForComponent): editor metadata, kept only as marks.
using System;

namespace HutongGames.PlayMaker
{
    public enum ActionCategory
    {
        Animation,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(ActionCategory category) { }
        public ActionCategoryAttribute(string category) { }
    }

    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class CheckForComponentAttribute : Attribute
    {
        public CheckForComponentAttribute(Type type0) { }
    }
}

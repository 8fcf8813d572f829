// Stand-in for PlayMaker's action attributes (ActionCategory, Tooltip, RequiredField, CheckForComponent): editor metadata that only keeps what it is given.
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
        public readonly string Category;
        public ActionCategoryAttribute(ActionCategory category) { Category = category.ToString(); }
        public ActionCategoryAttribute(string category) { Category = category; }
    }

    public sealed class TooltipAttribute : Attribute
    {
        public readonly string Text;
        public TooltipAttribute(string text) { Text = text; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class CheckForComponentAttribute : Attribute
    {
        public readonly Type Type0;
        public CheckForComponentAttribute(Type type0) { Type0 = type0; }
    }
}

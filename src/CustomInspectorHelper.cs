/*
 * Marks a component that has its own inspector in the editor (SpriteTextHelper). It declares nothing.
 */
public interface CustomInspectorHelper
{
}

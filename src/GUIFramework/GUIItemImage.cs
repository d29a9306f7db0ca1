/// <summary>
/// Empty subclass of GUIItem; it adds no members of its own.
/// </summary>
public class GUIItemImage : GUIItem
{
}

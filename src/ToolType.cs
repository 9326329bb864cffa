/// <summary>
/// Classifies a tool as one of three kinds with explicit values 0, 1 and 2.
/// </summary>
public enum ToolType
{
    Untagged = 0,
    CanOpen = 1,
    CanRead = 2
}

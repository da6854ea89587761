/// <summary>
/// Six stages valued 0 to 5 in declaration order, Beginning first.
/// </summary>
public enum Degree
{
    Beginning,
    GoingForward,
    Improving,
    GettingThere,
    Speaker,
    Stories
}

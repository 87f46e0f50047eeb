/// <summary>
/// Marks a propulsion request as either standard or important.
/// </summary>
public enum PropulsionRequestType
{
    Standard,
    Important
}

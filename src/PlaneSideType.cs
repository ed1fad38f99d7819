/// <summary>
/// Where a point or a box lies against a plane (MathHelper.GetSide): behind it, in front of it,
/// across it (a box touching or crossing it), or exactly on it (a point).
/// </summary>
public enum PlaneSideType
{
    Negative,
    Positive,
    Both,
    No
}

/// <summary>
/// The room's planes. The values are the indices of Room's planes (Room.GetPlane).
/// </summary>
public enum TargetPlane
{
    Ground = 0,
    Ceiling = 1,
    WallLeft = 2,
    WallRight = 3,
    WallFront = 4,
    WallBack = 5
}

/// <summary>
/// The kind of a Room3D plane.
/// </summary>
public enum RoomPlaneType
{
    Wall,
    Ground
}

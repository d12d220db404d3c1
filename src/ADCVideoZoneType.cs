/// <summary>
/// The type of an AdColony video zone, given to ADCVideoZone when it is built.
/// </summary>
public enum ADCVideoZoneType
{
}

/*
 * Declares which wheels drive a car and whether speed is in miles or kilometres per hour.
 */
namespace STB.OneClickCarCreator
{
    public enum CarDriveType
    {
        FrontWheelDrive,
        RearWheelDrive,
        FourWheelDrive
    }

    public enum SpeedType
    {
        MPH,
        KPH
    }
}

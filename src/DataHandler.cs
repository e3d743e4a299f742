/// <summary>
/// Game state shared by the scripts.
/// </summary>
public class DataHandler
{
    // Set when the run is over.
    public static bool GameOver;

    // Boost reserve in seconds.
    public static float RemainingBoost;
}

// Stand-in for the wrapper of the Flurry analytics plug-in (an outside service): events go to
// the log.
public class LANRIDORFlurry
{
    static LANRIDORFlurry instance;

    public static LANRIDORFlurry Instance
    {
        get { return instance ?? (instance = new LANRIDORFlurry()); }
    }

    public void pSetEventStr(string eventName)
    {
        UnityEngine.Debug.Log("Flurry: " + eventName);
    }
}

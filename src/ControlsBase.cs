/// <summary>
/// Base of the controls that reach the device; each has one lazily made instance.
/// </summary>
public class ControlsBase<T> where T : new()
{
    public static T Instance
    {
        get
        {
            return Util.Singleton<T>.Instance;
        }
    }
}

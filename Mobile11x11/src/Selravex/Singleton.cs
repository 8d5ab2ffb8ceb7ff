// The maker's plain-class singleton: Instance builds T on first use, Delete drops it so the next
// access builds a fresh one.
public class Singleton<T> where T : class, new()
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }

    public static void Delete()
    {
        var old = _instance as Singleton<T>;
        _instance = null;
        if (old != null)
        {
            old.OnDelete();
        }
    }

    public virtual void OnDelete()
    {
    }
}

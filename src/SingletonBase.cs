/// <summary>
/// The plain-class singleton: one instance, made on first use.
/// </summary>
public class SingletonBase<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}

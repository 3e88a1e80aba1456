/// <summary>
/// Gives the one instance of T, made on first use.
/// </summary>
public class BaseGenericSingleton<T> where T : class, new()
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

/*
 * Maps each PID to a delegate; GetProperty calls the stored delegate with the given arguments and
 * casts its result to T.
 */
using System.Collections.Generic;

public class PropertyHelper
{

    public delegate object Method(params object[] args);

    private readonly Dictionary <PID, Method> properties = new Dictionary<PID, Method>();

    public bool GetProperty<T>(PID id, out T t, params object[] args)
    {
        Method m;
        if (properties.TryGetValue(id, out m))
        {
            t = (T)(m(args));
            return true;
        }
        // Unknown ids give default(T) and false.
        t = default(T);
        return false;
    }

    public void SetMethod(PID id, Method m)
    {
        properties[id] = m;
    }
}

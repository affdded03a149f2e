/*
 * Groups callback delegate signatures taking void, int, float, double, bool, string or Unity
 * object arguments, plus one int-to-bool predicate and two variadic forms.
 */
namespace G_Engine
{
    public class G_VoidDelegate
    {
        public delegate void WithVoid();
        public delegate void WithInt(int param);
        public delegate void WithFloat(float param);
        public delegate void WithDouble(double param);
        public delegate void WithBool(bool param);
        public delegate bool WithIntForBool(int param);
        public delegate void WithString(string param);
        public delegate void WithObject(UnityEngine.Object param);
        public delegate void WithParamList(params object[] paramList);
        public delegate void WithObjectParamList(UnityEngine.Object param1,params object[] paramList);
    }
}

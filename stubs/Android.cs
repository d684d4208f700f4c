// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject). The activity that it reaches
// is the game's ad and toast host; this one only prints and keeps each call with its arguments
// (Engine.Output). It shows no ad, no toast on a screen, and grants no reward.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) =>
            Engine.Log("activity: " + methodName + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
    }
}

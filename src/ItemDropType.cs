public class ItemDropType : UnityEngine.MonoBehaviour { }

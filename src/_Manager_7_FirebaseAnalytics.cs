/// <summary>
/// Singleton component that adds no members or behavior of its own.
/// </summary>
public class _Manager_7_FirebaseAnalytics :_Singleton<_Manager_7_FirebaseAnalytics> {
}

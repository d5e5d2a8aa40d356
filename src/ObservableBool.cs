/// <summary>
/// A bool whose every change is raised through OnChanged.
/// </summary>
public class ObservableBool : Observable<bool>
{
}

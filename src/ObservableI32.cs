/// <summary>
/// An int whose every change is raised through OnChanged.
/// </summary>
public class ObservableI32 : Observable<int>
{
}

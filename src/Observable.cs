using System.Collections.Generic;

/// <summary>
/// A value whose every change is raised through OnChanged.
/// </summary>
public class Observable<T>
{
    private T value;

    public event GameEvent<T> OnChanged;

    public T Value
    {
        get { return value; }
        set
        {
            if (EqualityComparer<T>.Default.Equals(this.value, value))
            {
                return;
            }
            this.value = value;
            if (OnChanged != null)
            {
                OnChanged(value);
            }
        }
    }
}

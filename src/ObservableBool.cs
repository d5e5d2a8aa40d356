/// <summary>
/// A bool whose every change is raised through OnChanged.
/// </summary>
public class ObservableBool
{
    private bool value;

    public event GameEvent<bool> OnChanged;

    public ObservableBool(bool value = false)
    {
        this.value = value;
    }

    public bool Value
    {
        get { return value; }
        set
        {
            if (this.value == value)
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

/// <summary>
/// An int whose every change is raised through OnChanged.
/// </summary>
public class ObservableI32
{
    private int value;

    public event GameEvent<int> OnChanged;

    public ObservableI32(int value = 0)
    {
        this.value = value;
    }

    public int Value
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

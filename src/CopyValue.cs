/// <summary>
/// Declares one method, Copy, taking a source of type T.
/// </summary>
public interface CopyValue<T>
{
    void Copy(T source);
}

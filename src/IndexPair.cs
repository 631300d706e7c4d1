/// <summary>
/// Holds two int indices as a struct; both default to zero.
/// </summary>
internal struct IndexPair
{
    public int First;
    public int Second;
}

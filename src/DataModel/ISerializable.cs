namespace DataModel
{
    /// <summary>
    /// A type Writer and Reader can store. New gives a blank instance for Reader to fill.
    /// </summary>
    public interface ISerializable
    {
        ISerializable New();
        void Serialize(Writer w);
        void Deserialize(Reader r);
    }
}

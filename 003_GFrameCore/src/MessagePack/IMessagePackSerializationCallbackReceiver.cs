namespace MessagePack
{
    /// <summary>
    /// Callback when object serialize/deserialize.
    /// </summary>
    public interface IMessagePackSerializationCallbackReceiver
    {
        /// <summary>
        /// Runs just before members are written; OnAfterDeserialize runs after they are read.
        /// </summary>
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}

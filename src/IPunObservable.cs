/// <summary>
/// Interface needed for a component to be observed by a PhotonView.
/// </summary>
public interface IPunObservable
{
    /// <summary>
    /// The same method writes when the stream is writing and reads otherwise. Reads must follow the
    /// exact order of writes.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

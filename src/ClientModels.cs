/*
 * Plain data holders with no logic: a camera and its index, packet header values, and a block
 * item's type, label, size and flags.
 */
using TALRAREL.Data;

public class CameraHolder
{
    public UnityEngine.Camera MainCamera;
    public int CameraIndex;
}

public class PacketHeader
{
    public string Token;
    public long Timestamp;
    public byte Flag;
    public byte Mode;
    public int Version;
}

public class BlockItem
{
    public BlockEnum Block;
    public string Label;
    public float Width;
    public float Height;
    public bool IsBlocked;
    public bool IsEditable;
    public bool IsEnabled = true;
}

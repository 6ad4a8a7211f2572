using UnityEngine;

public class SkeletonAnimationDressup
{
    /// <summary>
    /// Puts a region attachment made from the texture on the slot, in place of its default skin.
    /// </summary>
    public static void CreateRegionAttachmentByTexture(Spine.Slot slot, Texture2D texture)
    {
        Spine.RegionAttachment attachment = new Spine.RegionAttachment(texture.name);
        slot.Attachment = attachment;
    }
}

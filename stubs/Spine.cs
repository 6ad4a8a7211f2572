// Stand-in for the Spine renderer (Spine, Spine.Unity): a skeleton animation that plays named
// clips, each lasting one second, and reports their completion; slots hold an attachment.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string name;
    }

    public class TrackEntry
    {
        public Animation Animation;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Complete;

        internal void OnComplete(TrackEntry entry)
        {
            if (Complete != null)
            {
                Complete(entry);
            }
        }
    }

    public class Attachment
    {
        public string Name;
    }

    public class RegionAttachment : Attachment
    {
        public RegionAttachment(string name)
        {
            Name = name;
        }
    }

    public class Slot
    {
        public Attachment Attachment;
    }

    // With no skeleton data, a slot is made the first time its name is asked for.
    public class Skeleton
    {
        Dictionary<string, Slot> m_slots = new Dictionary<string, Slot>();

        public Slot FindSlot(string slotName)
        {
            // Spine's FindSlot returns null for a name its skeleton data lacks.
            if (!m_slots.ContainsKey(slotName))
            {
                m_slots[slotName] = new Slot();
            }
            return m_slots[slotName];
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        /// <summary>
        /// Every clip lasts this one second, unlike Spine, where an animation's length comes from
        /// its skeleton data.
        /// </summary>
        const float ClipLength = 1;
        public bool loop;
        AnimationState m_state = new AnimationState();
        Skeleton m_skeleton = new Skeleton();
        string m_name = string.Empty;
        TrackEntry m_entry;
        float m_time;

        public AnimationState state
        {
            get { return m_state; }
        }

        public Skeleton skeleton
        {
            get { return m_skeleton; }
        }

        // Setting the clip that already plays changes nothing.
        public string AnimationName
        {
            get { return m_name; }
            set
            {
                if (value == m_name)
                {
                    return;
                }
                m_name = value;
                m_time = 0;
                m_entry = string.IsNullOrEmpty(value) ? null : new TrackEntry { Animation = new Animation { name = value } };
            }
        }

        void Update()
        {
            if (m_entry == null)
            {
                return;
            }
            m_time += Time.deltaTime;
            if (m_time >= ClipLength)
            {
                TrackEntry done = m_entry;
                if (loop)
                {
                    m_time -= ClipLength;
                }
                else
                {
                    m_entry = null;
                }
                m_state.OnComplete(done);
            }
        }
    }
}

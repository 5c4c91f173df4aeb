/*
 * Keeps a capsule collider's local width matching a bridge link whose world length is the parent's
 * x scale. It sizes the collider once after the link reports initialization, and again on each
 * LengthChanged event while enabled. A zero scale disables the collider instead of dividing by
 * zero.
 */
using System.Collections;
using CS.BridgeGameSDK;
using CS.Essentials;
using UnityEngine;

namespace GALDAVIA.Entities
{
    [ExecuteAlways]
    public class ScaleLinkCollider : InitializationBehaviour
    {
        [SerializeField] private CapsuleCollider2D capsuleCollider;
        [SerializeField] private BridgeLink bridgeLink;

        protected override IEnumerable AwakeEx()
        {
            yield return base.AwakeEx();

            // Waits frame by frame until the link reports initialization before the first sizing.
            while (!bridgeLink.IsInitialized)
                yield return null;

            UpdateLength();
        }

        protected override void OnEnableEx()
        {
            base.OnEnableEx();
            bridgeLink.LengthChanged += UpdateLength;
        }

        protected override void OnDisableEx()
        {
            base.OnDisableEx();
            // The null check covers the link being destroyed first during teardown.
            if (bridgeLink != null)
                bridgeLink.LengthChanged -= UpdateLength;
        }

        public void UpdateLength()
        {
            // The parent's world x scale stands in here as the link length.
            float scale = transform.parent.lossyScale.x;
            if (scale == 0f)
            {
                capsuleCollider.enabled = false;
                return;
            }

            Vector2 basicSize = capsuleCollider.size;
            // The capsule's height sets its end-cap radius; only the width is changed.
            float colliderRadius = basicSize.y / 2;
            // Local width that gives a world length of the link (the parent scale) plus the capsule's
            // end caps, e.g. scale 4, radius 0.25 gives 1.125 local, which is 4.5 world.
            basicSize.x = (1 / scale) * ((2 * colliderRadius) + scale);
            capsuleCollider.size = basicSize;
            capsuleCollider.enabled = true;
        }
    }
}

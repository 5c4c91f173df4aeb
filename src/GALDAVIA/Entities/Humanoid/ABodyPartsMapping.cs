/*
 * RigidbodiesAngle pairs two rigidbodies with a required angle between them, and HasAngles tests a
 * whole list of pairs against a tolerance. ABodyPartsMapping converts a world position into a
 * local height through its subclass, then looks that height up in the serialized BodyParts to get
 * a body-part config. Mapping a position to a rigidbody is left entirely to subclasses.
 */
using CS.BridgeGameSDK;
using CS.Essentials;
using CS.GameSDK.ConsistentPhysics;
using CS.Snapshots;
using GALDAVIA.Directions;
using GALDAVIA.Entities.Humanoid;
using UnityEngine;

namespace GALDAVIA.Entities.Humanoid
{
    [System.Serializable]
    public struct RigidbodiesAngle
    {
        public Rigidbody2D rigidbody1;
        public Rigidbody2D rigidbody2;
        public float angle;

        /// <summary>
        /// True only when every pair is within threshold degrees of its required angle, so an empty
        /// list gives true. For example, current 95, required 90 and threshold 3 returns false.
        /// </summary>
        public static bool HasAngles(System.Collections.Generic.List<RigidbodiesAngle> rigidbodiesAngles, float threshold)
        {
            foreach (RigidbodiesAngle rigidbodiesAngle in rigidbodiesAngles)
            {
                float currentAngle = GetAngle(rigidbodiesAngle.rigidbody1, rigidbodiesAngle.rigidbody2);
                float requiredAngle = rigidbodiesAngle.angle;
                if (Mathf.Abs(currentAngle - requiredAngle) > threshold)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Unsigned shortest difference between the two rotations in degrees, from 0 to 180. For
        /// example, rotations 350 and 10 give 20, not 340.
        /// </summary>
        public static float GetAngle(Rigidbody2D rigidbody1, Rigidbody2D rigidbody2)
        {
            float angle1 = rigidbody1.rotation;
            float angle2 = rigidbody2.rotation;

            return Mathf.Abs(Mathf.DeltaAngle(angle1, angle2));
        }
    }
    public abstract class ABodyPartsMapping : MonoBehaviour
    {
        protected const float minimumOffset = 0.00001f;
        [SerializeField] private BodyParts _bodyParts;
        public BodyParts BodyParts => _bodyParts;
        public BodyParts.BodyPartConfig GetMappedBodyPartConfig(Vector2 position)
        {
            return BodyParts.GetMappedBodyPartConfig(GetLocalHeigthAtPosition(position));
        }
        public abstract Rigidbody2D GetMappedRigidbody(Vector2 position);
        protected abstract float GetLocalHeigthAtPosition(Vector2 position);
    }
}

/*
 * Defines protobuf save data for a bridge as lists of joints and links, and resolves a saved joint
 * id to an element id and position. GetJointPosition looks the id up in BridgeJoints and caches
 * positions of non-grounded joints in a dictionary that is not serialized. Grounded joints always
 * report element id 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ProtoBuf;
using ProtoBuf.UnityDataTypes;

using UnityEngine;

[ProtoContract]
[ProtoBufHeader("1.0")]
public struct SerializedBridge {
    [ProtoMember(1)]
    public List<SerializedBridgeLink> BridgeLinks;

    [ProtoMember(2)]
    public List<SerializedBridgeJoint> BridgeJoints;

    /// <summary>
    /// Not a proto member, so it is null after deserialization; GetJointPosition creates it on
    /// first use.
    /// </summary>
    Dictionary<int, float2> bridgeJointPositionCache;

    /// <summary>
    /// Only BridgeLinks is checked, so a valid bridge may still have null BridgeJoints.
    /// </summary>
    public bool IsValid => BridgeLinks != null;

    public SerializedBridge(IEnumerable<SerializedBridgeJoint> jointData, IEnumerable<SerializedBridgeLink> linkData) {
        BridgeJoints = new List<SerializedBridgeJoint>(jointData);
        BridgeLinks = new List<SerializedBridgeLink>(linkData);

        bridgeJointPositionCache = new Dictionary<int, float2>();
    }

    public void GetJointPosition(int savedId, out int elementId, out Vector2 position) {
        if (bridgeJointPositionCache == null) {
            bridgeJointPositionCache = new Dictionary<int, float2>();
        }

        float2 position_PS;
        if (!bridgeJointPositionCache.TryGetValue(savedId, out position_PS)) {
            // A null joint list or an id with no matching joint throws rather than returning a
            // default.
            if (BridgeJoints == null || !BridgeJoints.Any(x => x.ElementId == savedId)) {
                throw new Exception("[SerializedBridge] Unsupported savegame (too old?)");
            }
            var savedJoint = BridgeJoints.First(x => x.ElementId == savedId);
            // Grounded joints are never cached, so each lookup for them scans the list again.
            if (savedJoint.Grounded) {
                elementId = 0;
                position = (Vector2)savedJoint.Position_PS;
                return;
            } else {
                position_PS = savedJoint.Position_PS;
                // Ids of zero or below still resolve but are never added to the cache.
                if (savedId > 0) {
                    bridgeJointPositionCache.Add(savedId, position_PS);
                }
            }
        }

        // Non-grounded ids pass through unchanged: saved id 7 at (1, 2) yields element id 7 and
        // position (1, 2).
        elementId = savedId;
        position = (Vector2)position_PS;
    }
}

[ProtoContract]
[Obsolete("Only for backwards-compatibility!")]
public class SerializedBridgeHeader {
    public enum Version {
        Initial = 1,
        SeparatedJoints = 2,
    }

    [ProtoMember(21)]
    public Version version;

    public SerializedBridgeHeader() {
        // Enum.GetValues sorts by underlying value, so new headers default to SeparatedJoints (2).
        var allVersions = (Version[])Enum.GetValues(typeof(Version));
        version = allVersions[allVersions.Length - 1];
    }
}

[Serializable]
[ProtoContract]
public struct SerializedBridgeJoint {
    [ProtoMember(1)]
    public float2 Position_PS { get; set; }
    [ProtoMember(2)]
    public int ElementId { get; set; }
    [ProtoMember(3)]
    public bool Grounded { get; set; }

    public SerializedBridgeJoint(int elementId, Vector2 position_PS, bool grounded) {
        ElementId = elementId;
        Position_PS = (float2)position_PS;
        Grounded = grounded;
    }
}

[Serializable]
[ProtoContract]
public struct SerializedBridgeLink {
    [ProtoMember(1)]
    public int ConfigId { get; set; }

    [ProtoMember(2)]
    public int ElementId { get; set; }

    [ProtoMember(5)]
    public int FromJointId { get; set; }

    [ProtoMember(6)]
    public int ToJointId { get; set; }

    public SerializedBridgeLink(int configId, int elementId, int fromJointId, int toJointId) {
        ConfigId = configId;
        ElementId = elementId;
        FromJointId = fromJointId;
        ToJointId = toJointId;
    }
}

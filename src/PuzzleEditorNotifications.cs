/*
 * Two small records for puzzle parts: a slot with an optional cell and an offset, and a placement
 * with value equality on Position and PartId. The implicit conversion lets dictionary entries
 * keyed by position become placements directly.
 */
using System;
using System.Collections.Generic;

public sealed class PuzzlePartSlot {
    public PuzzlePartID PartId;
    public Maybe<Index2> Cell;
    public Vector2 Offset;

    public PuzzlePartSlot() {
    }
}

public sealed class PuzzlePartPlacement : IEquatable<PuzzlePartPlacement> {
    public Index2 Position;
    public PuzzlePartID PartId;

    public PuzzlePartPlacement() {
    }

    public PuzzlePartPlacement(Index2 position, PuzzlePartID partId) {
        Position = position;
        PartId = partId;
    }

    public static implicit operator PuzzlePartPlacement(KeyValuePair<Index2, PuzzlePartID> p) {
        return new PuzzlePartPlacement(p.Key, p.Value);
    }

    private string ToStringPrivate() {
        return string.Format(ResourceStrings.DecodeString(604533128), Position, PartId);
    }

    public override string ToString() {
        return ToStringPrivate();
    }

    public override int GetHashCode() {
        // Combines both fields so that placements equal under Equals also hash alike.
        return (391 + Position.GetHashCode()) * 23 + PartId.GetHashCode();
    }

    public override bool Equals(object obj) {
        var other = obj as PuzzlePartPlacement;
        if ((object)other == null) {
            return false;
        }
        return Equals(other);
    }

    public bool Equals(PuzzlePartPlacement other) {
        if ((object)other == null) {
            return false;
        }
        if (Position != other.Position) {
            return false;
        }
        if (PartId != other.PartId) {
            return false;
        }
        return true;
    }

    public static bool operator ==(PuzzlePartPlacement a, PuzzlePartPlacement b) {
        // Casts to object so the null checks use reference comparison instead of re-entering this
        // operator. Two nulls are equal; one null against a placement is not.
        if ((object)a == null) {
            return (object)b == null;
        }
        return a.Equals(b);
    }

    public static bool operator !=(PuzzlePartPlacement a, PuzzlePartPlacement b) {
        return !(a == b);
    }
}

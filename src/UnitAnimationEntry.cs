/*
 * Pairs a unit with its animation state; ToString fills a numbered resource format string with
 * Target, then Animation.
 */
using System.Collections.Generic;

public sealed class UnitAnimationEntry {
        public Unit Target;
        public UnitAnimationState Animation;

        public UnitAnimationEntry(){
        }

        public UnitAnimationEntry(Unit target, UnitAnimationState animation){
                Target = target;
                Animation = animation;
        }

        /// <summary>
        /// Lets a Unit-to-state dictionary entry stand in for an entry: the key becomes Target, the
        /// value Animation.
        /// </summary>
        public static implicit operator UnitAnimationEntry(KeyValuePair<Unit, UnitAnimationState> pair){
                return new UnitAnimationEntry(pair.Key, pair.Value);
        }

        private string Format(){
                return string.Format(ResourceStrings.DecodeString(604550816), Target, Animation);
        }

        

        public override string ToString(){
                return Format();
        }
}

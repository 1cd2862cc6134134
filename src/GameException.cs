/*
 * An exception type for game failures, with Exception's three usual constructors.
 */
using System;

public class GameException : Exception {
        public GameException() {
        }

        public GameException(string message) : base(message) {
        }

        public GameException(string message, Exception inner) : base(message, inner) {
        }
}

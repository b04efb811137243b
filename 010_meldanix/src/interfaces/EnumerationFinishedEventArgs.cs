/*
 * Carries an enumeration outcome to event handlers; Status stays NOT_SET until a sender assigns
 * FAIL or SUCCESS.
 */
using System;

namespace meldanix.interfaces {
    public class EnumerationFinishedEventArgs : EventArgs {

        public EnumStatus Status = EnumStatus.NOT_SET;

        public enum EnumStatus {
            FAIL,
            SUCCESS,
            NOT_SET
        }

    }
}

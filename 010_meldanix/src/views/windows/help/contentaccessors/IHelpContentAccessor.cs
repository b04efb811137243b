/*
 * Provides help content as a string and reports whether a given object is its source.
 */
using System;
using meldanix.utility;

namespace meldanix.views.windows.help.contentaccessors {
    public interface IHelpContentAccessor {
        String GetHelpContent();
        Boolean IsObjectSource(object otherSource);
    }

}

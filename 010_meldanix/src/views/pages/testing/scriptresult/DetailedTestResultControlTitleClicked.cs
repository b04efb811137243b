/*
 * Handler signature raised when the title of a detailed test result control is clicked.
 */
using System;

namespace meldanix.views.pages.testing.scriptresult
{
    public delegate void DetailedTestResultControlTitleClicked(object sender, EventArgs e);

}

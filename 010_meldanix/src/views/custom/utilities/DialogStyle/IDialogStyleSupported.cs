/*
 * Lets a control hold a dialog style flag and report whether to apply it to itself and to its
 * children.
 */
namespace meldanix.views.custom.utilities.DialogStyle {
    public interface IDialogStyleSupported {

        bool DialogStyle { get; set; }
        bool ApplyDialogStyle { get; }
        bool ApplyDialogStyleToChildren { get; }
    }
}

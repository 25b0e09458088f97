/*
 * The provider interfaces the dialog, task navigation, named tool and view attributes managers register:
 * a provider is handed over as a whole, none of its members is called here.
 */
namespace Bentley.Internal.MicroStation
{
    /// <summary>Shows the host's managed dialogs.</summary>
    public interface IDialogManager
    {
    }

    /// <summary>Shows the task navigation of the host.</summary>
    public interface ITaskNavigation
    {
    }

    /// <summary>Passes dialogs to the template manager.</summary>
    public interface IDialogManagerToTemplateManager
    {
    }

    /// <summary>Shows the view attributes dialog.</summary>
    public interface IViewAttributesDialog
    {
    }
}

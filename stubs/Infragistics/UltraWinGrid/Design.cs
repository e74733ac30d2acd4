// Stand-in for the design-time types of Infragistics.Win.UltraWinGrid.Design that the grid designers and wizards name:
// the designer base under the name UltraGridDesigner uses, and the wizard pages of GridWizard.cs.
namespace Infragistics.Win.UltraWinGrid.Design {
public class UltraControlDesigner : Infragistics.Win.Design.UltraControlDesigner {
}

public class WizardDataSourceSelectionControl : Infragistics.Win.Forms.WizardPageBase {
}

public class WizardLastPage : Infragistics.Win.Forms.WizardPageBase {
}

public class WizardLayoutSelectionControl : Infragistics.Win.Forms.WizardPageBase {
}

public class WizardLayoutLastPage : Infragistics.Win.Forms.WizardPageBase {
}
}

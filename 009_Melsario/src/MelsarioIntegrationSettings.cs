namespace Melsario {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(
        Name="MelsarioIntegrationSettings", 
        Namespace="http://schemas.datacontract.org/2004/07/Melsario")]
    public partial class MelsarioIntegrationSettings : global::TorveNor.ServiceLayer.AbstractModuleSettings {

    /// <summary>
    /// Serialized under the data contract name "MelsarioIntegrationSettings" and its namespace, so
    /// renaming the property changes the stored and transmitted member name and breaks existing
    /// payloads.
    /// </summary>
    [global::System.Runtime.Serialization.DataMemberAttribute()]
    public string MelsarioAPIUrl {
        get {
            return this.MelsarioAPIUrlField;
        }
        set {
            this.MelsarioAPIUrlField = value;
        }
    }

    /// <summary>
    /// Public parameterless constructor lets the platform create empty settings; MelsarioAPIUrl stays
    /// null until set.
    /// </summary>
    public MelsarioIntegrationSettings() {
    }
}
}

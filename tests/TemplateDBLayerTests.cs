/*
 * Tests TemplateDBLayer against a freshly created repository: reading templates with or without a
 * type filter, looking up names, IDs and rows, updating a template body, and the connection
 * lifecycle. Each test builds its own layer through Open, so no state carries between tests. The
 * tests call EnumerateTypes after ReadTemplates before reading Ttypes, and the type list then
 * reflects the last filter passed to ReadTemplates.
 */
using System.Data;
using System.Linq;
using EA;
using SELDAZO.EAAddin.IntegrationArchitect.Plugin.ScriptPro;
using Xunit;

public class TemplateDBLayerTests
{
    /// <summary>
    /// A null connection string falls back to a new repository file; a caller can pass its own
    /// string instead, as the DBMS test does.
    /// </summary>
    private static TemplateDBLayer Open(string connectionString = null)
    {
        var repository = new Repository();
        repository.OpenFile(connectionString ?? Helpers.NewRepository());
        return new TemplateDBLayer(repository);
    }

    [Fact]
    public void ReadTemplatesServesTypesNamesAndIDs()
    {
        var layer = Open();
        // An empty type string reads templates of every type.
        layer.ReadTemplates("");
        layer.EnumerateTypes();
        Assert.Equal(new[] { "Code Templates", "Document Templates", "Transformation Templates" }, layer.Ttypes);
        Assert.Equal(new[] { "Class Body", "File Header" }, layer.TemplateNamesByType("Code Templates", false));
        // With the flag set, names come back without their spaces, e.g. "File Header" becomes
        // "FileHeader".
        Assert.Equal(new[] { "ClassBody", "FileHeader" }, layer.TemplateNamesByType("Code Templates", true));
        Assert.Equal("{T-3}", layer.TemplateIDByName("Code Templates", "File Header"));
        // A name looked up under a type it does not belong to yields an empty string rather than
        // null.
        Assert.Equal("", layer.TemplateIDByName("Document Templates", "File Header"));

        layer.ReadTemplates("Document Templates");
        layer.EnumerateTypes();
        Assert.Equal(new[] { "Document Templates" }, layer.Ttypes);
    }

    [Fact]
    public void QueriesByTypeSearchTermAndName()
    {
        var layer = Open();
        Assert.Equal(2, layer.GetByTemplateType("Code Templates").Rows.Count);
        // Of the two code templates, only {T-1} contains the search term "$name".
        var found = layer.GetByTemplate("Code Templates", "$name");
        Assert.Equal("{T-1}", Assert.Single(found.Rows.Cast<dtTemplate.t_templateRow>()).TemplateID);
        Assert.Equal("Report of $package", layer.GetRowByName("Document Templates", "Model Report").Template);
        // Here the name exists, but under another type, so the row lookup returns null.
        Assert.Null(layer.GetRowByName("Document Templates", "Class Body"));
    }

    [Fact]
    public void UpdateTemplateByIdChangesOnlyAKnownTemplate()
    {
        var layer = Open();
        // The new body contains an apostrophe, and the read-back checks that it is stored
        // unchanged.
        Assert.True(layer.UpdateTemplateById("{T-2}", "it's new"));
        Assert.Equal("it's new", layer.GetRowByName("Document Templates", "Model Report").Template);
        Assert.False(layer.UpdateTemplateById("{T-9}", "none"));
    }

    [Fact]
    public void DisposeClosesAndALaterQueryReconnects()
    {
        var layer = Open();
        // Creating the layer does not connect; the first query does, and a query after Dispose
        // connects again.
        Assert.False(layer.IsConnected);
        layer.ReadTemplates("");
        Assert.True(layer.IsConnected);
        layer.Dispose();
        Assert.False(layer.IsConnected);
        Assert.NotNull(layer.GetRowByName("Code Templates", "Class Body"));
        Assert.True(layer.IsConnected);
    }

    [Fact]
    public void ADbmsConnectionStringIsPassedOnAfterConnect()
    {
        // The DBMS-style string carries DBType and Connect parts, and reading still yields the
        // single Transformation Template once connected.
        var layer = Open("demo --- DBType=1;Connect=Provider=MSDASQL.1;Data Source=" + Helpers.NewRepository());
        layer.ReadTemplates("Transformation Templates");
        Assert.Equal(1, layer.Templates.Rows.Count);
    }
}

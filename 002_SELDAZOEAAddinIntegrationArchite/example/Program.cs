/*
 * Library example: opens the repository file named on the command line through EA.Repository and
 * TemplateDBLayer, prints the template types, the names of the first type and its first template's ID and
 * content, then updates that template by ID and prints the content read back.
 */
using System;
using SELDAZO.EAAddin.IntegrationArchitect.Plugin.ScriptPro;

static class Program
{
    static void Main(string[] args)
    {
        var repository = new EA.Repository();
        repository.OpenFile(args[0]);
        var layer = new TemplateDBLayer(repository);

        layer.ReadTemplates("");
        layer.EnumerateTypes();
        Console.WriteLine("Template types: " + string.Join(", ", layer.Ttypes));

        var type = layer.Ttypes[0];
        var names = layer.TemplateNamesByType(type, false);
        Console.WriteLine("Names of " + type + ": " + string.Join(", ", names));

        var id = layer.TemplateIDByName(type, names[0]);
        Console.WriteLine("ID of " + names[0] + ": " + id);
        Console.WriteLine("Content: " + layer.GetRowByName(type, names[0]).Template);

        layer.UpdateTemplateById(id, "updated " + DateTime.Now.ToString("s"));
        Console.WriteLine("Content after the update: " + layer.GetRowByName(type, names[0]).Template);
        layer.Dispose();
    }
}

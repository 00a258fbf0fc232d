using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CustomBrushesMini;
using PaintDotNet;
using PaintDotNet.AppModel;
using PaintDotNet.Effects;

/// <summary>
/// Does the host's part with the plug-in: Host.exe PICTURE.png RESULT.png [COLOUR] opens the
/// effect's dialog over the picture and, on OK, saves the picture with the painting over it;
/// Host.exe BRUSH.gbr RESULT.png opens the file through the plug-in's file type and saves it.
/// </summary>
public static class Host
{
    private class AppInfoService : IAppInfoService
    {
        public string UserDataDirectory { get; set; }
    }

    [STAThread]
    public static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("Usage: Host.exe PICTURE.png RESULT.png [COLOUR]");
            return 2;
        }
        FileType fileType = FindFileType(Path.GetExtension(args[0]));
        if (fileType != null)
        {
            try
            {
                using (Stream input = File.OpenRead(args[0]))
                    fileType.Load(input).Image.Save(args[1], ImageFormat.Png);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            Console.WriteLine("Wrote " + args[1]);
            return 0;
        }
        Color colour = args.Length > 2 ? ColorTranslator.FromHtml(args[2]) : Color.Black;
        string userData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                                       "paint.net User Files");
        Surface source;
        using (Bitmap picture = new Bitmap(args[0]))
            source = Surface.CopyFromBitmap(picture);

        Effect effect = CreateEffect(colour, userData);
        EffectConfigDialog dialog = OpenDialog(effect, source);
        if (dialog.ShowDialog() != DialogResult.OK)
        {
            Console.WriteLine("Cancelled; nothing written.");
            return 1;
        }
        Surface result = Render(effect, dialog.EffectToken, source, new Rectangle(Point.Empty, source.Size));
        result.CreateAliasedBitmap().Save(args[1], ImageFormat.Png);
        Console.WriteLine("Wrote " + args[1]);
        return 0;
    }

    /// <summary>
    /// Looks through the plug-in's file type factories for a file type with the extension.
    /// </summary>
    public static FileType FindFileType(string extension)
    {
        foreach (Type type in typeof(CustomBrushesMiniEffect).Assembly.GetTypes())
        {
            if (!typeof(IFileTypeFactory).IsAssignableFrom(type))
                continue;
            foreach (FileType fileType in ((IFileTypeFactory)Activator.CreateInstance(type)).GetFileTypeInstances())
            {
                if (Array.IndexOf(fileType.Extensions, extension.ToLowerInvariant()) >= 0)
                    return fileType;
            }
        }
        return null;
    }

    public static Effect CreateEffect(Color primaryColour, string userDataDirectory)
    {
        Effect effect = new CustomBrushesMiniEffect();
        effect.EnvironmentParameters.PrimaryColor = ColorBgra.FromColor(primaryColour);
        effect.Services.Add<IAppInfoService>(new AppInfoService { UserDataDirectory = userDataDirectory });
        return effect;
    }

    public static EffectConfigDialog OpenDialog(Effect effect, Surface source)
    {
        EffectConfigDialog dialog = effect.CreateConfigDialog();
        dialog.Effect = effect;
        dialog.EffectSourceSurface = source;
        dialog.Text = effect.Name;
        return dialog;
    }

    /// <summary>
    /// Renders the token over a copy of the source, within the given rectangle.
    /// </summary>
    public static Surface Render(Effect effect, EffectConfigToken token, Surface source, Rectangle rectangle)
    {
        Surface result = new Surface(source.Size);
        result.CopySurface(source);
        effect.Render(token, new RenderArgs(result), new RenderArgs(source), new[] { rectangle }, 0, 1);
        return result;
    }
}

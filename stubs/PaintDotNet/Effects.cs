// A stand-in for the host's effect API: what the host hands an effect, its dialog and its token,
// with only the members that the plug-in calls. The host fills in the environment and services.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PaintDotNet.AppModel
{
    public interface IAppInfoService
    {
        string UserDataDirectory { get; }
    }
}

namespace PaintDotNet.Effects
{
    public enum EffectFlags
    {
        None = 0,
        Configurable = 1
    }

    public class EffectEnvironmentParameters
    {
        public ColorBgra PrimaryColor { get; set; }
    }

    public class EffectServices
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void Add<T>(T service)
        {
            services[typeof(T)] = service;
        }

        public T GetService<T>()
        {
            return (T)services[typeof(T)];
        }
    }

    public abstract class Effect
    {
        protected Effect(string name, Image image, string subMenuName, EffectFlags flags)
        {
            Name = name;
            EnvironmentParameters = new EffectEnvironmentParameters();
            Services = new EffectServices();
        }

        public string Name { get; private set; }

        public EffectEnvironmentParameters EnvironmentParameters { get; private set; }

        public EffectServices Services { get; private set; }

        public virtual EffectConfigDialog CreateConfigDialog()
        {
            return null;
        }

        public abstract void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs,
                                    Rectangle[] rois, int startIndex, int length);
    }

    public abstract class EffectConfigToken : ICloneable
    {
        public abstract object Clone();
    }

    /// <summary>
    /// The host sets the effect and its source surface before it shows the dialog.
    /// </summary>
    public class EffectConfigDialog : Form
    {
        public Effect Effect { get; set; }

        public Surface EffectSourceSurface { get; set; }

        public EffectConfigToken EffectToken { get; set; }
    }

    public sealed class RenderArgs
    {
        public RenderArgs(Surface surface)
        {
            Surface = surface;
        }

        public Surface Surface { get; private set; }
    }
}

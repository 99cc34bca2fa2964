using System;
using System.Windows.Markup;

namespace SolmeZaUI.Shared
{
    /// <summary>
    /// Lets XAML use a converter inline, as a markup extension that provides the converter itself.
    /// </summary>
    public abstract class BaseConverter : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}

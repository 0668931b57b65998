/*
 * A XAML markup extension that turns a resource key into a MultiBinding, so the target property is
 * re-evaluated through SkinResourceConverter whenever its inputs change. The order of the three
 * bindings is the contract with the converter, which reads them by position.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Windows4FendaToFileRepair.DynamicSkin
{
    [MarkupExtensionReturnType(typeof(object))]
    [Localizability(LocalizationCategory.NeverLocalize)]
    public class DynamicStyleExtension : MarkupExtension
    {
        private object resourceKey;

        public object ResourceKey
        {
            get { return resourceKey; }
            set { resourceKey = value; }
        }

        public DynamicStyleExtension()
        {
        }

        public DynamicStyleExtension(object resourceKey)
        {
            ResourceKey = resourceKey;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return CreateBinding().ProvideValue(serviceProvider);
        }

        internal MultiBinding CreateBinding()
        {
            MultiBinding multiBinding = new MultiBinding();
            // Watches the CurrentSkinName property of SkinSource, not the static property of the
            // same name.
            multiBinding.Bindings.Add(new Binding("CurrentSkinName")
            {
                Source = DynamicSkinService.SkinSource,
                Mode = BindingMode.OneWay
            });
            // Binds to the target element itself, which the converter casts to FrameworkElement to
            // find its assembly.
            multiBinding.Bindings.Add(new Binding
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.Self)
            });
            multiBinding.Bindings.Add(new Binding
            {
                Source = ResourceKey,
                Mode = BindingMode.OneWay
            });
            multiBinding.Converter = new Windows4FendaToFileRepair.DynamicSkin.Converters.SkinResourceConverter();
            return multiBinding;
        }
    }
}

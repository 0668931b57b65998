using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// AI generation: a theme, a prompt and a ratio make a new image in the cloud
    /// </summary>
    public class AiGenerationPageVM : CommonAiImageVMBase
    {
        private AiRatio _ratio = AiRatio.Square;

        public AiGenerationPageVM()
        {
            RepairType = RepairType.AiGeneration;
            ThemesLoading = LoadThemesAsync();
        }

        internal Task ThemesLoading { get; }

        public ObservableCollection<AiTheme> Themes { get; } = new ObservableCollection<AiTheme>();

        public AiRatio[] Ratios { get; } = Enum.GetValues<AiRatio>().Skip(1).ToArray();

        public AiRatio Ratio { get => _ratio; set => Set(nameof(Ratio), ref _ratio, value); }

        internal async Task LoadThemesAsync()
        {
            var themes = await AiCollectFileHelper.Instance.AiThemesAsync(CultureInfo.CurrentUICulture.Name, CancellationToken.None);
            foreach (var theme in themes.data ?? Enumerable.Empty<AiTheme>())
            {
                Themes.Add(theme);
            }
        }

        protected override async void OnRightButton()
        {
            await GenerateAsync();
        }

        /// <summary>
        /// Makes an image of the selected theme, the prompt and the ratio; it joins the page's images
        /// </summary>
        internal async Task GenerateAsync()
        {
            var request = new AiCreateTaskRequest { UserPrompt = Key, ThemeId = Themes.FirstOrDefault(x => x.IsSelected)?.ThemeId, Ar = (int)Ratio };
            var result = await RunAiTaskAsync(request, null);
            if (result != null)
            {
                var file = new FileEnhance { Id = Guid.NewGuid(), FilePath = result, RepairType = RepairType.AiImage, Cost = CostType.AiCount, UseCount = 1 };
                FileEnhance.Add(file);
                SelectFileEnhance = file;
            }
            UpdateUserInfo();
        }
    }
}

using Contract.Common;
using Contract.DefaultMappingsLib;
using Contract.LightingEffectsLib;
using Contract.MappingsLib;
using Contract.MacroLib;
using Ixtelin.Darlene.UI;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.CalibrationControl.Orca5;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins.CommonResources;
using Ixtelin.Synapse3.Darlene;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.MouseLib;
using Ixtelin.Synapse3.ProfileControl;
using Ixtelin.Synapse3.ScrollWheelModeControl;
using Ixtelin.Synapse3.Advanced.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Unity;
using Ixtelin.Synapse3.CommonViews.DualDongle;
using Timer = System.Timers.Timer;

namespace Ixtelin.Darlene.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// Starts at -1, and InitializePlugin sets it back to -1 on every run, so both starting
        /// values have to stay the same.
        /// </summary>
        private int isBackForward = -1;

        private bool isMouseUp = false;
        private bool isMouseDown = false;
        private ushort scanCode = 0;
        private ushort virtualKey = 0;
        private ExtendedKey extendedKey = ExtendedKey.Normal;
        private Modifier modifier = 0;
        private string originalCombination = "";
        private bool IsFromRemap = false;
        private bool isCancelRemap = false;
        private bool selectedTabIndexInitialized = false;
        private KeyboardFunctionCommon _keyboardFunctionCommon = null;

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);

        List<Contract.LightingEffectsLib.LightingEffects> objLightPacks = new List<Contract.LightingEffectsLib.LightingEffects>();
        BrushConverter converter = new BrushConverter();
        UserNavigationHistory objUserNavigationHistory = null;
        Profile objCurrentSelectedProfile = null;

        List<Profile> objProfileList = new List<Profile>();

        private IBaseModel getSetObjIBaseModel;

        private IBaseModel oldButtonActionBaseModel;
        DeviceEventsClient dec;
        private bool bCustomizeTab;
        private bool bPerformanceTab;
        private bool bLightingTab;
        private bool bPowerTab;
        ProfileControllerClient objProfileControllerClient;
        MappingClient objMappingClient;
        Mappings objKeyMappingList;
        MacroClient objMacroClient;
        /// <summary>
        /// These five workers run as a chain: customize, performance, lighting, calibration, power.
        /// Each completion handler starts the next one and returns early when its worker has a
        /// pending cancellation, so cancelling one stage stops every stage after it.
        /// </summary>
        private BackgroundWorker worker = new BackgroundWorker() { WorkerSupportsCancellation = true };
        private BackgroundWorker workerPerformance = new BackgroundWorker() { WorkerSupportsCancellation = true };
        private BackgroundWorker workerLighting = new BackgroundWorker() { WorkerSupportsCancellation = true };
        private BackgroundWorker workerCalibration = new BackgroundWorker() { WorkerSupportsCancellation = true };
        private BackgroundWorker workerPower = new BackgroundWorker() { WorkerSupportsCancellation = true };
        private Gma.System.MouseKeyHook.IKeyboardMouseEvents globalHook;

        DefaultMappings _defaultMappings = null;
        DefaultMappingClient _defaultMappingsClient = null;
        KeyHelper _keyHelper = null;

        TurboModeModel objLocalMouseModel = null;
        TurboModeModel objLocalKeyboardModel = null;
        OnBoardMemClient objOnBoardMemClient;

        SwapMouseButtonsClient _swapMouseButtonsClient = null;
        KeyboardKeysClient _keyLib = null;

        DarleneVM objDarleneVM = null;
        DarleneTopViewControl objDarleneTopViewControl = null;
        const string topViewImage = "pack://application:,,,/Ixtelin.Synapse3.CommonResources;component/Images/Darlene_normal_top_view.png";
        string btnGroupListJson;
        public bool IsFirstRun { get; set; }
        public string SelectedGrid { set { } }
        string pressedKeyName = string.Empty;
        LightingEffectsClient effectsClient;
        bool _isLoading = false;
        ButtonModel lastSelectedButtonModel = null;
        bool IsAnimationOnGoing;
        IUnityContainer container = null;
        Timer _timer;
        bool isFromTabItemClick;
        /// <summary>
        /// Builds the XAML, hooks Loaded and Unloaded, and wires every tab worker to its handlers.
        /// Nothing is loaded here; the chain starts only when InitializePlugin runs the customize
        /// worker.
        /// </summary>
        public MainControl(IUnityContainer container)
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {

                throw;
            }

            Loaded += MainControl_Loaded;
            Unloaded += MainControl_Unloaded;

            this.container = container;
            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;

            workerPerformance.DoWork += WorkerPerformance_DoWork;
            workerPerformance.RunWorkerCompleted += WorkerPerformance_RunWorkerCompleted;

            workerLighting.DoWork += WorkerLighting_DoWork;
            workerLighting.RunWorkerCompleted += WorkerLighting_RunWorkerCompleted;

            workerCalibration.DoWork += WorkerCalibration_DoWork;
            workerCalibration.RunWorkerCompleted += WorkerCalibration_RunWorkerCompleted;

            workerPower.DoWork += WorkerPower_DoWork;
            workerPower.RunWorkerCompleted += WorkerPower_RunWorkerCompleted;
        }

        public ICustomizeView GetCustomizeView
        {
            get { return objDarleneTopViewControl; }
        }

        /// <summary>
        /// Unity picks this overload when it resolves MainControl, because of InjectionConstructor.
        /// It creates the view model and the data clients, then loads profiles and mappings on a
        /// separate worker.
        /// </summary>
        [InjectionConstructor]
        public MainControl(IUnityContainer container, string forMacro)
        {
            _keyboardFunctionCommon = new KeyboardFunctionCommon(EnableCancelSaveButton, DisableCancelSaveButton);

            lastSelectedButtonModel = null;
            objDarleneVM = new DarleneVM(this, memoryIcon, container);
            objLightPacks = new List<Contract.LightingEffectsLib.LightingEffects>();
            this.DataContext = objDarleneVM;

            objProfileControllerClient = new ProfileControllerClient();
            objDarleneTopViewControl = new DarleneTopViewControl();

            objMappingClient = new MappingClient();
            objKeyMappingList = new Mappings();

            objMacroClient = new MacroClient();
            objLocalMouseModel = new TurboModeModel();
            objLocalKeyboardModel = new TurboModeModel();

            _swapMouseButtonsClient = new SwapMouseButtonsClient();
            _keyLib = new KeyboardKeysClient();
            _keyHelper = new KeyHelper();
            _defaultMappingsClient = new DefaultMappingClient();

            LoadButtonGroups();

            // This worker is local, so nothing outside can cancel it. Its completion raises the
            // macro-data-loaded event whatever the load did, because Worker_LoadMacroData catches
            // its own exceptions and may return early.
            BackgroundWorker macroDataWorker = new BackgroundWorker();
            macroDataWorker.DoWork += Worker_LoadMacroData;
            macroDataWorker.RunWorkerCompleted += Worker_MacroDataLoaded;
            macroDataWorker.RunWorkerAsync();
        }

        private void Worker_MacroDataLoaded(object sender, RunWorkerCompletedEventArgs e)
        {
            UtilityFunctions.RaiseMacroDataLoadedEvent();
        }

        /// <summary>
        /// Runs on a worker thread for both the macro worker and the customize worker. Exceptions
        /// are logged and swallowed, so RunWorkerCompleted never sees an Error from here.
        /// </summary>
        private void Worker_LoadMacroData(object sender, DoWorkEventArgs e)
        {
            try
            {
                LoadProfiles();

                // Without a selected profile there is nothing to load, and the steps below read
                // SelectedProfile and the current device's handle.
                if (objDarleneVM.GetDarlene.SelectedProfile == null)
                    return;

                ApplicationSetting._instance.ActiveProfile = objDarleneVM.GetDarlene.SelectedProfile.DeviceProfile;

                // Not awaited: _defaultMappings is filled in whenever the lookup finishes, which
                // may be after this worker and its completion handler are done, so readers must
                // allow for null.
                Task.Run(() =>
                {
                    return SetDefaultMappings();
                });

                // Removing a handler that isn't attached does nothing, so this runs on every load
                // without error. Nothing in this method attaches it again.
                ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.CollectionChanged -= PlugedDevices_CollectionChanged;
                objKeyMappingList = objMappingClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);

                Contract.SwapMouseButtonsLib.SwapMouseButtons objswapMouseButton = _swapMouseButtonsClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);

                // With no stored swap setting, IsRightHanded keeps whatever value it had before.
                if (objswapMouseButton != null)
                {
                    objDarleneVM.GetDarlene.IsRightHanded = objswapMouseButton.RightHandedMouse;
                }
            }
            catch (Exception exc)
            {
                RzLogger.WriteLine("exception:" + exc);
            }
        }

        /// <summary>
        /// Re-applies localized text after a language switch: key status for the current dual-mode
        /// setting, top view bindings, the action being edited and the on-board memory profiles.
        /// </summary>
        private void UtilityFunctions_LanguageChanged()
        {
            LoadKeysStatus(objDarleneVM.GetDarlene.SelectedProfile.IsDualMode);
            objDarleneTopViewControl.AssignmentBinding();

            if (GetSetObjIBaseModel != null)
            {
                // The edited model and its saved copy are translated together, so
                // CheckForDirtyChange compares two texts in the same language and a language
                // switch alone doesn't look like an edit. This expects oldButtonActionBaseModel to
                // be set whenever GetSetObjIBaseModel is.
                if (GetSetObjIBaseModel.GetType() != typeof(DefaultModel))
                {
                    GetSetObjIBaseModel.UpdateTranslations();
                    oldButtonActionBaseModel.UpdateTranslations();
                }
                else if (GetSetObjIBaseModel is DefaultModel)
                {
                    // For a DefaultModel the label comes from ButtonActionName: Default shows
                    // NoAction, OSDefault shows RightClick, Unknown shows Unknown, and any other
                    // name is translated by that name in both copies.
                    string buttonActionName = ((DarleneVM)DataContext).GetDarlene.ButtonActionName;

                    if (buttonActionName == MouseAssignmentType.Default.ToString())
                    {
                        (GetSetObjIBaseModel as DefaultModel).DefaultKey = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.NoAction);
                    }
                    else if (buttonActionName == MouseAssignmentType.OSDefault.ToString())
                    {
                        (GetSetObjIBaseModel as DefaultModel).DefaultKey = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.RightClick);
                    }
                    else if (buttonActionName == MouseAssignmentType.Unknown.ToString())
                    {
                        (GetSetObjIBaseModel as DefaultModel).DefaultKey = UtilityFunctions.GetLocalizedValue(MouseAssignmentType.Unknown);
                    }
                    else
                    {
                        (GetSetObjIBaseModel as DefaultModel).UpdateTranslations(buttonActionName);
                        (oldButtonActionBaseModel as DefaultModel).UpdateTranslations(buttonActionName);
                    }
                }
            }

            objDarleneVM.AddDragHereText();

            foreach (DarleneOnBoardMemory item in objDarleneVM.GetDarlene.DarleneOnBoardMemoryList)
            {
                // The slot with Index 0 is left out of the retranslation.
                if (item.Index != 0)
                {
                    item.Profile.UpdateTranslations();
                }
            }

            LightingEffects.UtilityFunctions_LanguageChanged();
        }

        /// <summary>
        /// Resets all per-session state, builds a fresh view model, clients and top view, and then
        /// starts the tab worker chain. The view model must be the DataContext before the views and
        /// LoadValue read it.
        /// </summary>
        public void InitializePlugin()
        {
            _keyboardFunctionCommon = new KeyboardFunctionCommon(EnableCancelSaveButton, DisableCancelSaveButton);

            _isLoading = true;
            selectedTabIndexInitialized = false;
            // These lists are static on UtilityFunctions. They are cleared here so that ids and
            // errors from an earlier session don't carry into this one.
            UtilityFunctions.OBMProcessingProfilesIds.Clear();
            UtilityFunctions.OBMErrorsInfoList.Clear();
            isBackForward = -1;
            isMouseUp = false;
            isMouseDown = false;
            lastSelectedButtonModel = null;

            objDarleneVM = new DarleneVM(this, memoryIcon, container);
            objDarleneVM.GetDarlene.PropertyChanged += GetDarlene_PropertyChanged;
            objLightPacks = new List<Contract.LightingEffectsLib.LightingEffects>();

            // getInstance returns a shared instance. These handlers get profile, on-board memory,
            // DPI and mapping events for as long as that instance lives.
            dec = DeviceEventsClient.getInstance();
            dec.OnProfileChanged += Dec_OnProfileChanged;
            dec.OnEventResetOnboardMemChanged += Dec_OnEventResetOnboardMemChanged;
            dec.OnEventLoadingOnboardMemCompleted += Dec_OnEventLoadingOnboardMemCompleted;
            dec.OnEventSetProfileChanged += Dec_OnEventSetProfileChanged;
            dec.OnEventRenameProfileChanged += Dec_OnEventRenameProfileChanged;
            dec.OnEventDeleteProfileChanged += Dec_OnEventDeleteProfileChanged;
            dec.OnEventAddProfileChanged += Dec_OnEventAddProfileChanged;
            dec.OnEventSetDpiStagesChanged += Dec_OnEventSetDpiStagesChanged;
            dec.OnEventSetDpiChanged += Dec_OnEventSetDpiChanged;
            dec.OnEventSetMappingsChanged += Dec_OnEventSetMappingsChanged;

            this.DataContext = objDarleneVM;
            converter = new BrushConverter();
            objUserNavigationHistory = UserNavigationHistory.GetInstance();

            objProfileControllerClient = new ProfileControllerClient();
            objDarleneTopViewControl = new DarleneTopViewControl();
            objDarleneTopViewControl.CheckDirtyChanges += ObjDarleneTopViewControl_CheckDirtyChanges;

            objMappingClient = new MappingClient();
            objKeyMappingList = new Mappings();

            objMacroClient = new MacroClient();

            IsFromRemap = false;
            objLocalMouseModel = new TurboModeModel();
            objLocalKeyboardModel = new TurboModeModel();


            objOnBoardMemClient = new OnBoardMemClient();

            _swapMouseButtonsClient = new SwapMouseButtonsClient();
            _keyLib = new KeyboardKeysClient();
            _keyHelper = new KeyHelper();
            _defaultMappingsClient = new DefaultMappingClient();
            effectsClient = new LightingEffectsClient();
            // Fetched synchronously, so objLightPacks is filled before the views load and before
            // any worker starts.
            objLightPacks = effectsClient.GetAllLightPacsSync();

            LoadButtonGroups();

            PluginViewContent.Content = objDarleneTopViewControl;
            objDarleneTopViewControl.DataContext = objDarleneVM;
            InitializeViews();

            // A failure in LoadValue or in the cover margin is logged with the device name, and
            // initialization goes on: the hooks below are still attached and the workers still
            // start.
            try
            {
                LoadValue();
                UtilityFunctions.FindElementByName<Grid>(Application.Current.MainWindow, "bottomProductCover").Margin = new Thickness(0, 0, 0, 0);
            }
            catch (Exception e)
            {
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine
                    + "Exception: " + Environment.NewLine + e.ToString());
            }

            UtilityFunctions.runAnimationForDpiStages += UtilityFunctions_runAnimationForDpiStages;
            UtilityFunctions.runAnimationForDpi += UtilityFunctions_runAnimationForDpi;

            // This anonymous handler has no kept reference, so it can't be detached later.
            // UpdateBindings works as a one-shot request: reload key status for the profile's dual
            // mode, rebind the top view, then clear the flag last so any re-entry through
            // PropertyChanged finds it false.
            objDarleneVM.PropertyChanged += delegate (object sender, PropertyChangedEventArgs e)
            {
                if ((sender as DarleneVM).UpdateBindings)
                {
                    if (objDarleneVM.GetDarlene.SelectedProfile.IsDualMode)
                    {
                        LoadKeysStatus(true);
                    }
                    else
                    {
                        LoadKeysStatus(false);
                    }

                    objDarleneTopViewControl.AssignmentBinding();
                    objDarleneVM.UpdateBindings = false;
                }
            };

            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChanged;
            UtilityFunctions.ThemeChange += UtilityFunctions_ThemeChange;

            // Starts the chain with the customize stage; each completion handler starts the next.
            worker.RunWorkerAsync();

            // Each spinner is hidden by its own worker's completion handler, even when that worker
            // was cancelled.
            customizeTabBusyAnimation.Visibility = System.Windows.Visibility.Visible;
            lightingTabBusyAnimation.Visibility = System.Windows.Visibility.Visible;
            performanceTabBusyAnimation.Visibility = System.Windows.Visibility.Visible;

            // Runs when the user leaves this plugin's tab. It returns true only when the save
            // prompt answers "Cancel".
            UtilityFunctions.SetCurrentPluginCallBack(CallBackType.OnSelfTabSwitchOut, (func) =>
            {
                return CheckForDirtyChange();
            });
        }

        /// <summary>
        /// Shows or hides per-device panels and tabs. The calibration view is resolved from the
        /// container only when calibration is supported, and one battery view model serves all five
        /// tabs.
        /// </summary>
        private void InitializeViews()
        {
            DeviceInstance deviceInstance = DeviceHelper.GetDeviceInstance(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);

            macPanel.Visibility = deviceInstance.IsSupportsStoredMacroAndAvailableMemeory ? Visibility.Visible : Visibility.Collapsed;
            tabCalibration.Visibility = objDarleneVM.IsCalibrationSupport ? Visibility.Visible : Visibility.Collapsed;

            if (objDarleneVM.IsCalibrationSupport)
            {
                var calibrationView = container.Resolve<Orca5CalibrationView>();
                calibrationView.DataContext = objDarleneVM.CalibrationViewModel;
                this.CalibrationControl.Content = calibrationView;

                // SetAndLoadDevice runs again in WorkerCalibration_DoWork later in the chain.
                objDarleneVM.CalibrationViewModel.SetAndLoadDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
            }

            BatteryCustom.DataContext = objDarleneVM.BatteryViewModel;
            BatteryPerformance.DataContext = objDarleneVM.BatteryViewModel;
            BatteryLighting.DataContext = objDarleneVM.BatteryViewModel;
            BatteryCalibration.DataContext = objDarleneVM.BatteryViewModel;
            BatteryPower.DataContext = objDarleneVM.BatteryViewModel;
            objDarleneVM.BatteryViewModel.LoadBatteryDetails(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
        }

        /// <summary>
        /// Returns whether the current device has default mappings; otherwise _defaultMappings is
        /// null.
        /// </summary>
        private bool SetDefaultMappings()
        {
            _defaultMappings = _defaultMappingsClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
            return _defaultMappings != null;
        }

        /// <summary>
        /// Returns false when nothing changed, and also when the prompt returns anything other than
        /// "Cancel".
        /// </summary>
        private bool CheckForDirtyChange()
        {
            var result = false;
            if (Ixtelin.Synapse3.ButtonAssignmentFunctionHelper.ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
            {
                if (ShowSaveRemappedWindow() == "Cancel")
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }


        #region Tab loaders

        //Customize tab: profiles, mappings and swap setting of the device, then the button screen
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Worker_LoadMacroData(sender, e);
        }

        /// <summary>
        /// BackgroundWorker raises this on the context captured by RunWorkerAsync, so UI elements
        /// can be touched here.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("customize worker thread completed");
            // The spinner is hidden before the cancellation check, so a cancelled load still
            // clears it.
            customizeTabBusyAnimation.Visibility = System.Windows.Visibility.Hidden;
            if (worker.CancellationPending)
                return;
            if (objDarleneVM.GetDarlene.SelectedProfile != null)
            {
                objDarleneVM.LoadScrollWheelMode();
                CustomizeScreenActionOnProfileChanged();
            }
            // The performance stage starts even when no profile is selected.
            workerPerformance.RunWorkerAsync();
        }

        //Performance tab: sensitivity stages, polling rates, angle snapping and turbo
        private void WorkerPerformance_DoWork(object sender, DoWorkEventArgs e)
        {
            objDarleneVM.LoadNewMouseSensitivityStage();
        }

        private void WorkerPerformance_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("performance worker thread completed");
            performanceTabBusyAnimation.Visibility = System.Windows.Visibility.Hidden;
            if (workerPerformance.CancellationPending)
                return;
            PollingControl.LoadPollingRateList();
            workerLighting.RunWorkerAsync();
        }

        //Lighting tab: brightness, lighting and effects of the device, with the lightpac in use
        private void WorkerLighting_DoWork(object sender, DoWorkEventArgs e)
        {
            // The lightpac is fetched on the worker thread. The controls are UI elements, so they
            // load through Dispatcher.Invoke, which blocks until they are done; the completion
            // handler therefore fires only after they have loaded.
            var activeLightpac = effectsClient.GetActiveLightPacSync();
            Dispatcher.Invoke(() =>
            {
                BrightnessControl.OnLoad();
                LightingControl.OnLoad();
                LightingEffects.OnLoad();
                OnActiveProfileDefaultLightingChanged(activeLightpac, objCurrentSelectedProfile);
            });
        }

        private void WorkerLighting_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("lighting worker thread completed");
            lightingTabBusyAnimation.Visibility = System.Windows.Visibility.Hidden;
            if (workerLighting.CancellationPending)
                return;
            workerCalibration.RunWorkerAsync();
        }

        //Calibration tab: the calibration view of the device
        private void WorkerCalibration_DoWork(object sender, DoWorkEventArgs e)
        {
            if (objDarleneVM.IsCalibrationSupport)
                objDarleneVM.CalibrationViewModel.SetAndLoadDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
        }

        private void WorkerCalibration_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("calibration worker thread completed");
            // Calibration has no spinner of its own to hide.
            if (workerCalibration.CancellationPending)
                return;
            workerPower.RunWorkerAsync();
        }

        //Power tab: scroll wheel blink and low power effects of the device
        private void WorkerPower_DoWork(object sender, DoWorkEventArgs e)
        {
            // Both controls are UI elements, so they load on the dispatcher, and Invoke blocks
            // this worker until they finish.
            Dispatcher.Invoke(() =>
            {
                BlinkScrollWheelLightControl.SetAndLoadDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                LowPowerModeEffects.SetAndLoadDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
            });
        }

        private void WorkerPower_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This is the last stage; nothing follows, so there is no cancellation check.
            RzLogger.UIPerformanceTimeLog("power worker thread completed");
            ppwerTabBusyAnimation.Visibility = System.Windows.Visibility.Hidden;
        }

        #endregion
    }
}

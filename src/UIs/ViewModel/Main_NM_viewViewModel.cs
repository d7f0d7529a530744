/*
 * Drives the main view used when there is no membership. At construction it renders
 * PosInfo.qrString as a 200×200 QR bitmap and subscribes to the PosInfo state-change events. For
 * smart-order stores it also requests smart-order and delivery status asynchronously.
 * SmartOrderState and DeliveryState read from and write to PosInfo rather than their own fields,
 * so API results, PosInfo events and the bindings all share one value.
 */
namespace EVTELIN.UIs.ViewModel {
    using EVTELIN.Src;
    using static EVTELIN.Src.Util;
    using EVTELIN.UIs.Comn;
    using System;
    using System.Windows;
    using System.Windows.Media.Imaging;

    public class Main_NM_viewViewModel : ViewModelBase {

        public Main_NM_viewViewModel() {
            // QR options: error correction level M and a margin of 2 modules around the code.
            ZXing.Presentation.BarcodeWriter writer = new ZXing.Presentation.BarcodeWriter {
                Format = ZXing.BarcodeFormat.QR_CODE,
                Options = new ZXing.QrCode.QrCodeEncodingOptions {
                    Height = 200,
                    Width = 200,
                    Margin = 2,
                    ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.M
                }
            };

            QrImg = writer.Write( PosInfo.qrString );

            if (PosInfo.IsSmartOrderMerchant)
            {
                // One request object, carrying only the fixed code, serves both status calls.
                var req = new Src.ApiObjects.Req.ChangeSmartOrderStatus_Req(){
                    fixedCode = PosInfo.FixedCode //fixed code
                };


                // The result is marshalled to the UI dispatcher before the property is set. Only a
                // successful resultCode updates it: statusFlag 1 gives true, any other value
                // false.
                Src.Comn.APICaller.SendCallAsync<Src.ApiObjects.Res.SmartOrderStatus_Res>(Src.Comn.APIName.API_GET_SMARTORDER_STATUS, req, res => {
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    (Action)(() => {
                        if (Src.Comn.APICaller.isSuccess(res.resultCode))
                        {
                            SmartOrderState = res.statusFlag == 1 ? true : false ;
                        }
                    }));
                }, "abnormal");


                // Same pattern for delivery status; a failed call leaves the current PosInfo value
                // untouched.
                Src.Comn.APICaller.SendCallAsync<Src.ApiObjects.Res.SmartOrderStatus_Res>(Src.Comn.APIName.API_GET_DELIVERY_STATUS, req, res => {
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    (Action)(() => {
                        if (Src.Comn.APICaller.isSuccess(res.resultCode))
                        {
                            DeliveryState = res.statusFlag == 1 ? true : false;
                        }
                    }));
                }, "abnormal");
            }

            // The handlers copy the current PosInfo values back through the setters, which store
            // the same value and raise the bound notification.
            Src.Util.PosInfo.DeliveryStateChanged += this.HandleDeliveryStateChanged;
            Src.Util.PosInfo.SmartOrderStateChanged += this.HandleSmartOrderStateChanged;
        }
        
        
        //Vm propertis define
        //고정코드
        private string _fixedCode;
        public void HandleSmartOrderStateChanged(System.Object sender, EventArgs e)
        {
            SmartOrderState = Src.Util.PosInfo.IsSmartOrderState;
        }

        public void HandleDeliveryStateChanged(System.Object sender, EventArgs e)
        {
            DeliveryState = Src.Util.PosInfo.IsDeliveryState;
        }

        public string FixedCode {
            get {
                // Reads PosInfo.FixedCode directly on every get.
                return PosInfo.FixedCode;
            }
            set {
                _fixedCode = value;
                OnPropertyChanged("FixedCode");
            }
        }

        //스마트오더 상태
        private bool _smartOrderState;
        public bool SmartOrderState
        {
            get
            {
                // The value lives in PosInfo; the setter writes it there before notifying, so
                // every reader sees the same state.
                return PosInfo.IsSmartOrderState;
            }
            set {
                _smartOrderState = value;
                Util.PosInfo.IsSmartOrderState = _smartOrderState;
                OnPropertyChanged("SmartOrderState");
            }
        }

        //배달 상태
        private bool _deliveryState;
        public bool DeliveryState
        {
            get
            {
                // Like SmartOrderState, this reads and writes PosInfo.IsDeliveryState instead of a
                // local field.
                return PosInfo.IsDeliveryState;
            }
            set {
                _deliveryState = value;
                Util.PosInfo.IsDeliveryState = _deliveryState;
                OnPropertyChanged("DeliveryState");
            }
        }

        //qr코드
        private WriteableBitmap _qrImg;
        public WriteableBitmap QrImg {
            get {
                return _qrImg;
            }
            set {
                _qrImg = value;
                OnPropertyChanged("QrImg");
            }
        }

        public bool PreviewPriceVisible {
            get {
                // Visible only for payType "01" or "08". For example, "01" gives true, while "02"
                // or null gives false.
                if ( "01".Equals( Util.PosInfo.payType ) || "08".Equals( Util.PosInfo.payType ) ) {
                    return true;
                } else {
                    return false;
                }
            }
            set {
                // Stores nothing; assigning any value only makes the binding re-read the computed
                // getter.
                OnPropertyChanged( "PreviewPriceVisible" );
            }
        }

        #region PriceFirstCommand
        System.Windows.Input.ICommand _PriceFirstCommand;

        public System.Windows.Input.ICommand PriceFirstCommand {
            get {
                // Created lazily once and reused.
                return _PriceFirstCommand ?? ( _PriceFirstCommand = new RelayCommand2( () => this.PreviewPrice() ) );
            }
        }

        public void PreviewPrice() {
            // A new BillingPage is created on each invocation.
            App.Navigation.Navigate( new Pages.BillingPage() );
        }
        #endregion
    }
}

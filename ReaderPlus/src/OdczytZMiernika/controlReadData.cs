/*
 * Drives a sequence of meter memory reads on the UI thread and shows one progress row per memory
 * type. The constructor builds the rows from the read configuration's Storage list. StartRead
 * always works on Storage[0]: it asks the manager to read it, and the end callback queues the
 * returned XML file. Tree memory is read client by client with a one-second pause, and the
 * collected files are then parsed one by one. When a memory's files are done, Storage[0] is
 * removed and StartRead runs again, until an empty Storage closes the form with OK; breakFlag is
 * checked before each step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ReaderPlus.DostawcaDanych;
using Telbetor;

namespace ReaderPlus.OdczytZMiernika {
	
	internal partial class controlReadData : baseControlReadFromMeter {
		
		/// <summary>
		/// Both the normal and the user-cancel end steps are marshalled through this delegate type.
		/// </summary>
		delegate void invokeDelegatPernamentEnd();
		
		delegate void startReadDelegat();
		
		#region Parameters
		Lang _lang;
		ClassManagerFietchera _managerFietchera;
		/// <summary>
		/// One progress control per memory type in Storage, keyed by that type; every later status
		/// update looks up the row of Storage[0] here.
		/// </summary>
		Dictionary<MemoryType, progressControlClass> _readControlProgres=new Dictionary<MemoryType, progressControlClass>();
		KryptonManager _kryptonManager;
		ClassManagerFietchera.readConfigClass _readConfig=null;
		
		/// <summary>
		/// Set by BreakAllAction; each step checks it first and switches to the cancelled ending
		/// instead of going on.
		/// </summary>
		bool breakFlag;
		
		/// <summary>
		/// Tree clients read so far and total tree clients, filled into the two placeholders of the
		/// dataTree text.
		/// </summary>
		int clientProgres;
		int clientCount;
		
		/// <summary>
		/// XML files from successful reads waiting to be parsed, always taken from the front; null
		/// after an error or cancel, and created again when the next file is queued.
		/// </summary>
		List<string> xmlFileListToParse;
		
		/// <summary>
		/// Parser currently in use, kept so BreakAllAction can stop it.
		/// </summary>
		xmlTelbetorFietcherParser parserXML;
		
		#endregion
		
		#region Constructor
		public controlReadData() {
			InitializeComponent();
		}
		
		/// <summary>
		/// At design time only the designer layout is built; the palette, language and progress
		/// rows below need the real managers.
		/// </summary>
		internal controlReadData(KryptonManager managerKryptona,Lang lang,ClassManagerFietchera managerFietchera,ClassManagerFietchera.readConfigClass readConfig){
			InitializeComponent();
			if(LicenseManager.UsageMode != LicenseUsageMode.Designtime){
				_kryptonManager=managerKryptona;
				
				this.BackColor=_kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.PanelClient,PaletteState.Normal);
				tableLayoutPanel1.BackColor=_kryptonManager.GlobalPalette.GetBackColor1(PaletteBackStyle.ControlClient,PaletteState.Normal);
				
				_managerFietchera=managerFietchera;
				_lang=lang;
				_lang.WczytajAutoDlaKontenera(this.Controls,false,this.Name);
				_readConfig=readConfig;
				
				ConfigoreForm();
				
				// %1% in the title text becomes the meter name followed by its COM port in
				// brackets.
				_titleLabel=_lang.ReadString("controlReadData","labelTitle","labelTitle").Replace("%1%",readConfig.Meter.MeterName+" ("+readConfig.Meter.comPort.PortName+")");
				
				breakFlag=false;
			}
		}
		#endregion
		
		#region Graphic Usign
		/// <summary>
		/// Rows 0 to 2 are reset to AutoSize, and each progress control goes into a newly added
		/// last row. For a Storage with test and logger memory, the test row lands in row 3, the
		/// logger row in row 4, and one more empty AutoSize row follows, leaving RowCount at 6.
		/// </summary>
		void ConfigoreForm(){
			this.SuspendLayout();
			
			tableLayoutPanel1.RowCount=3;
			tableLayoutPanel1.RowStyles.Clear();
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			
			foreach(KeyValuePair<MemoryType, ClassManagerFietchera.AnalisingMemoryMeterResult> AllKV in _readConfig.Storage){
				switch(AllKV.Key){
					case MemoryType.FirstTestMemory:
					case MemoryType.SecondTestMemory:
						progressControlClass tmp_progres=new progressControlClass(_kryptonManager);
						tmp_progres.SetInfoState(_lang.ReadString("controlReadData","testData","testData"),_lang.ReadString("controlReadData","wchaiting","wchaiting"),false,2);
						
						tableLayoutPanel1.RowCount++;
						tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
						tableLayoutPanel1.Controls.Add(tmp_progres,0,tableLayoutPanel1.RowCount-1);
						
						// Dictionary.Add throws on a repeated key, so Storage may hold each memory
						// type only once.
						_readControlProgres.Add(AllKV.Key,tmp_progres);
						tmp_progres.Resize+=new EventHandler(progresControl_Resize);
						break;
					case MemoryType.FirstLoggerMemory:
						tmp_progres=new progressControlClass(_kryptonManager);
						tmp_progres.SetInfoState(_lang.ReadString("controlReadData","loggerData","loggerData"),_lang.ReadString("controlReadData","wchaiting","wchaiting"),false,2);
						
						tableLayoutPanel1.RowCount++;
						tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
						tableLayoutPanel1.Controls.Add(tmp_progres,0,tableLayoutPanel1.RowCount-1);
						
						_readControlProgres.Add(AllKV.Key,tmp_progres);
						tmp_progres.Resize+=new EventHandler(progresControl_Resize);
						break;
					case MemoryType.FirstIncoprMemory:
						tmp_progres=new progressControlClass(_kryptonManager);
						tmp_progres.SetInfoState(_lang.ReadString("controlReadData","dataSnapShot","dataSnapShot"),_lang.ReadString("controlReadData","wchaiting","wchaiting"),false,2);
						
						tableLayoutPanel1.RowCount++;
						tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
						tableLayoutPanel1.Controls.Add(tmp_progres,0,tableLayoutPanel1.RowCount-1);
						
						_readControlProgres.Add(AllKV.Key,tmp_progres);
						tmp_progres.Resize+=new EventHandler(progresControl_Resize);
						break;
					case MemoryType.FirstTreeMemory:
						tmp_progres=new progressControlClass(_kryptonManager);
						
						// The tree row starts as "-" of clientCount; _StartRead_Invoke then counts
						// clientProgres up from 1.
						clientProgres = 0;
						clientCount = AllKV.Value.clients.Count;
						
						tmp_progres.SetInfoState(_lang.ReadString("controlReadData","dataTree","dataTree").Replace("%1%","-").Replace("%2%",clientCount.ToString()),_lang.ReadString("controlReadData","wchaiting","wchaiting"),false,2);
					
						tableLayoutPanel1.RowCount++;
						tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
						tableLayoutPanel1.Controls.Add(tmp_progres,0,tableLayoutPanel1.RowCount-1);
					
						_readControlProgres.Add(AllKV.Key,tmp_progres);
						tmp_progres.Resize+=new EventHandler(progresControl_Resize);
						break;
					// Other memory types get no progress row.
					default:
						MessageBox.Show("Tu!");
						break;
				}
			}
			
			tableLayoutPanel1.RowCount++;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			
			this.ResumeLayout();
		}
		
		void progresControl_Resize(object sender, EventArgs e){
			this.Refresh();
		}
		
		#endregion
		
		/// <summary>
		/// Invoke runs the step on the control's UI thread and blocks until it returns, whichever
		/// thread calls.
		/// </summary>
		internal void StartRead(){
			startReadDelegat d=new startReadDelegat(_StartRead_Invoke);
			this.Invoke(d);
		}
		void _StartRead_Invoke(){
			if(breakFlag){
				PernamentEndByUser();
				return;
			}
			
			if(_readConfig.Storage.Count>0){
				isBusy=true;
				Application.DoEvents();
				
				// For three tree clients the first call shows 1 of 3, and each later client read
				// raises it until 3 of 3.
				if(_readConfig.Storage[0].Key==MemoryType.FirstTreeMemory){
					clientProgres++;
					_readControlProgres[_readConfig.Storage[0].Key].SetInfoState(_lang.ReadString("controlReadData","dataTree","dataTree").Replace("%1%",clientProgres.ToString()).Replace("%2%",clientCount.ToString()),_lang.ReadString("controlReadData","readind","readind"),false,2);
				}else{
					_readControlProgres[_readConfig.Storage[0].Key].SetInfoState(_lang.ReadString("controlReadData","readind","readind"),false,2);
				}
				_readControlProgres[_readConfig.Storage[0].Key].SetProgresState(0,100,0);
				// When the manager refuses to start the read, the end handler is called directly
				// with PortNotSet, so the row shows the parameter error.
				if(!_managerFietchera.readDataFromMeter(_readConfig.Meter,_readConfig.Storage[0],new ClassManagerFietchera.eventReadProgres(progresSetTestData),new ClassManagerFietchera.eventReadEnd(EndReadTestData))){
					EndReadTestData((int)ClassManagerFietchera.OperacyjneMethody.PortNotSet,null);
				}
			}else{
				PernamentEnd();
			}
		}
		
		/// <summary>
		/// Used by both the meter read and the parser, so the same bar shows read progress and then
		/// parse progress for the current memory.
		/// </summary>
		void progresSetTestData(int progress){
			_readControlProgres[_readConfig.Storage[0].Key].UpdateProgressBar(progress);
		}
		
		delegate void DelegatEndReadTestData(int errorCode, string xmlFilePath);
		
		void EndReadTestData(int errorCode, string xmlFilePath){
			DelegatEndReadTestData de=new DelegatEndReadTestData(_endReadTestData);
			this.Invoke(de,new object[]{errorCode,xmlFilePath});
		}
		void _endReadTestData(int errorCode, string xmlFilePath){

			if(breakFlag){
				PernamentEndByUser();
				return;
			}

			if(errorCode==(int)ClassManagerFietchera.OperacyjneMethody.Ok){
				if(_readConfig.Storage[0].Key==MemoryType.FirstTreeMemory){
					// Each successful tree read consumes one client. While clients remain, the
					// file is queued and the next read waits; after the last client the code falls
					// through, queues that file and begins parsing all queued files.
					_readConfig.Storage[0].Value.clients.RemoveAt(0);
					if(_readConfig.Storage[0].Value.clients.Count>0){
						if(xmlFileListToParse==null)xmlFileListToParse=new List<string>();
						xmlFileListToParse.Add(xmlFilePath);
						
						// Pauses one second between client reads; the next read starts from a
						// one-shot timer, so the user's clicks are not handled inside the read.
						Timer pause=new Timer{Interval=1000};
						// The timer disposes itself on its first tick, so it fires only once.
						pause.Tick+=delegate{pause.Dispose();StartRead();};
						pause.Start();
						return;
					}
				}
				
				if(xmlFileListToParse==null)xmlFileListToParse=new List<string>();
				xmlFileListToParse.Add(xmlFilePath);
				
				_readControlProgres[_readConfig.Storage[0].Key].SetInfoState(_lang.ReadString("controlReadData","analising","analising"),false,2);
				_readControlProgres[_readConfig.Storage[0].Key].SetProgresState(0,100,0);
				
				xmlTelbetorFietcherParser.ReadDataInfo rdi=new xmlTelbetorFietcherParser.ReadDataInfo();
				rdi.analiseStoryedType=_readConfig.Storage[0].Key;
				
				// Opens the first queued file; null means it could not be opened, which is
				// reported as an empty meter.
				xmlTelbetorFietcherParser newParser=AnaliseReadDataFromXML(rdi);
				
				if(newParser!=null){
					newParser.StartParse(new xmlTelbetorFietcherParser.ParserEventProgress(progresSetTestData),new xmlTelbetorFietcherParser.ParserEventEnd(AnaliseTestDataEnd));
				}else{
					xmlTelbetorFietcherParser.EndAnaliseResult e=new xmlTelbetorFietcherParser.EndAnaliseResult(null,xmlTelbetorFietcherParser.endResultEnum.Empty,null);
					AnaliseTestDataEnd(e);
				}
				
			}else{
				// Every error clears the queued files and the whole Storage list, so no further
				// memory is read; only Cancel also marks all rows as cancelled.
				_readControlProgres[_readConfig.Storage[0].Key].SetInfoState(_lang.ReadString("controlReadData","readError","readError"),false,-1);
				switch(errorCode){
					case (int)ClassManagerFietchera.OperacyjneMethody.NoConnection:
					case (int)ClassManagerFietchera.OperacyjneMethody.NoResponse:
						_readControlProgres[_readConfig.Storage[0].Key].SetErrorInfo(_lang.ReadString("controlReadData","readErrorConnection","readErrorConnection").Replace("%1%",errorCode.ToString()));
						break;
					case (int)ClassManagerFietchera.OperacyjneMethody.Cancel:
						_readControlProgres[_readConfig.Storage[0].Key].SetErrorInfo(_lang.ReadString("controlReadData","readCancel","readCancel"));
						if(xmlFileListToParse!=null)xmlFileListToParse.Clear();
						xmlFileListToParse=null;
						_readConfig.Storage.Clear();
						PernamentEndByUser();
						break;
					case (int)ClassManagerFietchera.OperacyjneMethody.PortNotSet:
						_readControlProgres[_readConfig.Storage[0].Key].SetErrorInfo(_lang.ReadString("controlReadData","readErrorParametr","readErrorParametr"));
						break;
					default:
						_readControlProgres[_readConfig.Storage[0].Key].SetErrorInfo(_lang.ReadString("controlReadData","readErrorFatalError","readErrorFatalError").Replace("%1%",errorCode.ToString()));
						break;
				}
				
				if(xmlFileListToParse!=null)xmlFileListToParse.Clear();
				xmlFileListToParse=null;
				_readConfig.Storage.Clear();
				isBusy=false;
			}
		}
		
		delegate xmlTelbetorFietcherParser analiseReadDataFromXMLDelegat(xmlTelbetorFietcherParser.ReadDataInfo readDataInfo);
		xmlTelbetorFietcherParser AnaliseReadDataFromXML(xmlTelbetorFietcherParser.ReadDataInfo readDataInfo){
			analiseReadDataFromXMLDelegat d=new analiseReadDataFromXMLDelegat(_AnaliseReadDataFromXML);
			return (xmlTelbetorFietcherParser)this.Invoke(d,new object[]{readDataInfo});
		}
		xmlTelbetorFietcherParser _AnaliseReadDataFromXML(xmlTelbetorFietcherParser.ReadDataInfo readDataInfo){
			
			if(breakFlag){
				PernamentEndByUser();
				return null;
			}
			
			string path=xmlFileListToParse[0];
			parserXML=new xmlTelbetorFietcherParser(path,((frmReadFromMeter)this.FindForm()).PlikDanych,readDataInfo);
			// The path leaves the queue before the open attempt, so a file that fails to open is
			// skipped, not retried.
			xmlFileListToParse.RemoveAt(0);
			
			if(parserXML.OpenFileTestData()){
				// Parsed data goes into a temporary data file from the owning form, which must be
				// a frmReadFromMeter.
				parserXML.Baza=((frmReadFromMeter)this.FindForm()).CreateTMP_PlikDanych(readDataInfo.miernik);
				return parserXML;
			}else{
				parserXML.Dispose();
				parserXML=null;
				return null;
			}
		}
		
		/// <summary>
		/// After any result except a user break, the meter test on the form's data file is ended
		/// and the next queued file is parsed. When none is left or the next file fails to open,
		/// Storage[0] is removed and StartRead moves on to the next memory type.
		/// </summary>
		void AnaliseTestDataEnd(xmlTelbetorFietcherParser.EndAnaliseResult e){
			
			if(breakFlag){
				PernamentEndByUser();
				return;
			}

			if(e.endResult==xmlTelbetorFietcherParser.endResultEnum.Ok){
				_readControlProgres[_readConfig.Storage[0].Key].SetInfoState(_lang.ReadString("controlReadData","importOK","importOK"),false,1);
			}else if(e.endResult==xmlTelbetorFietcherParser.endResultEnum.Empty){
				_readControlProgres[_readConfig.Storage[0].Key].SetInfoState(_lang.ReadString("controlReadData","meterIsEmpty","meterIsEmpty"),false,2);
			}else if(e.endResult==xmlTelbetorFietcherParser.endResultEnum.BreakByUser){
				_readControlProgres[_readConfig.Storage[0].Key].SetErrorInfo(_lang.ReadString("controlReadData","readCancel","readCancel"));
				xmlFileListToParse.Clear();
				xmlFileListToParse=null;
				_readConfig.Storage.Clear();
				
				PernamentEndByUser();
				return;
			}else{
				_readControlProgres[_readConfig.Storage[0].Key].SetInfoState(_lang.ReadString("controlReadData","importError","importError"),false,-1);
			}
			
			if(((frmReadFromMeter)this.FindForm()).PlikDanych != null){
				((frmReadFromMeter)this.FindForm()).PlikDanych.EndAddMeterTest();
			}
			
			xmlTelbetorFietcherParser parser;
			if(xmlFileListToParse.Count>0){
				// Reuses the ReadDataInfo of the parser that just finished, so the next file is
				// analysed as the same memory type.
				parser=AnaliseReadDataFromXML(e.sender.readDataInfo);
				
				if(parser!=null){
					parser.StartParse(new xmlTelbetorFietcherParser.ParserEventProgress(progresSetTestData),new xmlTelbetorFietcherParser.ParserEventEnd(AnaliseTestDataEnd));
					return;
				}
			}
			
			_readConfig.Storage.RemoveAt(0);
			StartRead();
		}
		
		void PernamentEnd(){
			invokeDelegatPernamentEnd d=new invokeDelegatPernamentEnd(PernamentEnd_Invoked);
			this.Invoke(d);
		}
		/// <summary>
		/// The only path to an OK close, reached when StartRead finds Storage empty.
		/// </summary>
		void PernamentEnd_Invoked(){
			isBusy=false;
			
			((frmReadFromMeter)this.FindForm()).DialogResult=DialogResult.OK;
		}
		void PernamentEndByUser(){
			invokeDelegatPernamentEnd d=new invokeDelegatPernamentEnd(PernamentEndByUser_Invoked);
			this.Invoke(d);
		}
		/// <summary>
		/// Marks every row cancelled, including rows that already finished.
		/// </summary>
		void PernamentEndByUser_Invoked(){
			foreach(KeyValuePair<MemoryType, progressControlClass> AllKV in _readControlProgres){
				AllKV.Value.SetErrorInfo(_lang.ReadString("controlReadData","readCancel","readCancel"));
			}
			isBusy=false;
		}


		/// <summary>
		/// The flag takes effect at the next checked step; a parser in use is also told to stop.
		/// </summary>
		internal override void BreakAllAction()
		{
			breakFlag=true;
			
			if(parserXML!=null)
				parserXML.BreakAllAction();
		}
		
		protected override void DestroyHandle(){
			base.DestroyHandle();
		}
	}
}

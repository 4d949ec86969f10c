using System;
using UnityEngine;
using UnityEngine.Events;
using TALRAREL;
using TALRAREL.Data;
using TALRAREL.Event;
using UnityEngine.UI;
using TMPro;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TALRAREL.Network;
using App.Resources;

namespace TALRAREL.Lobby {
	public class Panel_TournamentRoomInfo : Panel_Animation {
		// 토너먼트 타이틀
		public Text t_title;
		// 토너먼트 상세 정보(1024 x 468)
		[SerializeField] TournamentRoomView	graphic_info;
		// 블라인드정보(1024 x 500)
		[SerializeField] BlindListView graphic_blind;
		// 참가자 정보(1024 x 500)
		[SerializeField] RegisterListPanel graphic_register;
		// 테이블 정보(1024 x 500)
		[SerializeField] TourTableListView graphic_table;
		// 상금 정보(1024 x 500)
		[SerializeField] PrizeListPanel graphic_prize;
		//
		[SerializeField] PanelTab[] tabs;
		//
		[SerializeField] Button b_join;
		[SerializeField] Text t_join;
		[SerializeField] Sprite[] OnOff;
		
		long buyin;
		Coroutine endTimer = null;
		TournamentRoomInfo mJoinInfo;
		/// <summary>
		/// Values double as indices into tabs, so the tabs array must be ordered Info, Blind,
		/// Register, Table, Prize in the inspector.
		/// </summary>
		public enum PanelType {
			Info,
			Blind,
			Register,
			Table,
			Prize
		}
		string roomIdx = StringTable.GetString127();

		protected override void Awake() {
			base.Awake();
			// 토너먼트 정보 갱신
			GlobalEventSystem.Instance.AddPrimaryListener2<TournamentRoomInfo>(eEventType.TourRoomInfoUpdateT1, ClickOpen);
			GlobalEventSystem.Instance.AddPrimaryListener3<string, bool>(eEventType.OnClickTourRoomDetailT2, JoinInfo);
			GlobalEventSystem.Instance.AddPrimaryListener(eEventType.Holdem_RoomMakeSuccess, close);
			GlobalEventSystem.Instance.AddPrimaryListener2<bool>(eEventType.UpdateTournamentJoinBtnT1, SetJoinButton);
			GlobalEventSystem.Instance.AddPrimaryListener(eEventType.CloseTournamentInfo, OnClickBack);
		}

		// 메인 토너먼트 방 정보 갱신
		void ClickOpen(TournamentRoomInfo pInfo) {
			// This only refreshes data and never calls Show, so it updates the panel without
			// opening it.
			mJoinInfo = pInfo;
			roomIdx = pInfo.Idx;
			// 상단 정보 업데이트
			NetworkClient.HttpMsgQueue( TextRequestRunner.FetchWithCallback( pInfo.Idx, pInfo.paid==1?true:false, OnInfo, null ) );
		}

		void JoinInfo(string roomIdx, bool paid) {
			this.roomIdx = roomIdx;
			Show();
			// The delayed refresh and the pay-info request are started only if Show actually
			// opened the panel.
			if( IsOpen ) 
			{
				// The handle is kept so that Hide can stop this pending refresh before it fires on
				// a closed panel.
				endTimer = Global_UtilManager.Instance.StartDelayCoroutine (10, () => NetworkClient.HttpMsgQueue (TextRequestRunner.FetchWithCallback (this.roomIdx, paid , OnInfo, null)));
				RequestPayInfo(paid);
			}
		}
		
		void close() {
			if(IsOpen) Hide();
		}
		void OnInfo(JToken pToken) { 
			OnGetInfo(pToken);
		}
		// 기본정보 + 지급 : 1페이지
		void OnPayInfo(JToken pToken) { 
			OnGetInfo(pToken);
			// 갱신만 자동
			tabs[(int)PanelType.Info].Activate();
		}
		void OnGetInfo(JToken pToken) {
			TournamentRoomInfo[] arrInfo = Global_Data.Function.ToObjectOrDefault<TournamentRoomInfo[]>(pToken);
			// Any count other than exactly one leaves the title, button and mJoinInfo unchanged.
			if( arrInfo == null || arrInfo.Length != 1 ) return;
			t_title.text = arrInfo[0].Title;
			// long.Parse throws on a non-numeric BuyIn, and by then the title has already changed
			// while mJoinInfo still holds the old room.
			buyin = long.Parse( arrInfo[0].BuyIn );
			mJoinInfo = arrInfo[0];
			// 공통 정보 갱신
			graphic_info.ShowTournamentInfo( arrInfo[0] );
			// The button starts hidden, so any branch below that does not show it leaves it
			// hidden. The CheckPlayingTournamentT1 branch relies on SetJoinButton to show it
			// later.
			b_join.gameObject.SetActive( false );
			
			// Register state requires not joined, not failed and statusview 0 or 1. The button is
			// shown but disabled while Port is 0.
			if( ( mJoinInfo.isjoin <= 0 && mJoinInfo.fail <= 0 ) && ( mJoinInfo.statusview == 0 || mJoinInfo.statusview == 1 ) ) {
				// 입장가능한 상태 ( 이어하기, 개최종료 상태에서는 버튼 출력 X )
				t_join.text = StringTable.GetCachedString8704();
				b_join.interactable = mJoinInfo.Port != 0;				// 포트 번호가 나오면 일단은 일반대기 상태 ( 포트가 안나오고 소켓만 연결 됬을때는 진행중임 )
				b_join.gameObject.SetActive( true );
				b_join.image.sprite = OnOff[0];
			} else if ( mJoinInfo.isjoin > 0 && mJoinInfo.statusview == 0) {
				// 이어하기
				t_join.text = StringTable.GetCachedString8705();
				b_join.gameObject.SetActive( true );
				// OnOff[1] is used only for the resume state. Every other state uses OnOff[0].
				b_join.image.sprite = OnOff[1];
			} else {
				// 리바바이 가능한 상태임 (리바바이 설정 돼있을 때만)
				if( mJoinInfo.isjoin > 0 ) {
					if( mJoinInfo.ReEntryJoin == 1 ) {
						t_join.text = StringTable.CachedString7760();
						b_join.gameObject.SetActive( true );
						b_join.image.sprite = OnOff[0];
					} else if ( mJoinInfo.fail > 0 ) {
						// 한번이상 탈락한 유저는 리바바이 버튼이 노출 안됨..
						b_join.gameObject.SetActive( false );
					} else {
						// 사용 상황 특성상 타이머로 신청 버튼 숨김 처리하기 때문에 다시 서버에 요청
						GlobalEventSystem.Instance.Dispatch<string>( eEventType.CheckPlayingTournamentT1, arrInfo[0].Idx );
					}
				}
			}
			
		}
		/// <summary>
		/// This handles UpdateTournamentJoinBtnT1. When false, it hides the button without changing
		/// its text.
		/// </summary>
		void SetJoinButton(bool bPlay) {
			if(!bPlay) {
				b_join.gameObject.SetActive(false);
				return;
			}
			// 2.0.7 : 진행중 신청버튼 노출 오류 수정
			t_join.text = StringTable.GetCachedString8706();
			b_join.gameObject.SetActive( true );
			b_join.image.sprite = OnOff[0];
		}

		// 기본정보
		void OnBlindInfo(JToken pToken) {
			BlindInfo[] arrInfo = Global_Data.Function.ToObjectOrDefault<BlindInfo[]>(pToken);
			if( arrInfo == null ) return;
			// This reads mJoinInfo, so a room must have been loaded first.
			graphic_blind.RebuildBlindListFromArray( arrInfo, mJoinInfo.blindlevel );
			tabs[(int)PanelType.Blind].Activate();
		}
		// 기본정보
		void OnRegisterInfo(JToken pToken) {
			RegisterInfo info = Global_Data.Function.ToObjectOrDefault<RegisterInfo>(pToken);
			if( info == null ) return;
			Debug.LogError( StringTable.GetCachedString8707() + JsonConvert.SerializeObject(pToken) );
			graphic_register.RebuildRegisterListVariantD( info);
			tabs[(int)PanelType.Register].Activate();
		}
		// 기본정보
		void OnTableInfo(JToken pToken) {
			TourTableInfo[] arrInfo = Global_Data.Function.ToObjectOrDefault<TourTableInfo[]>(pToken);
			if( arrInfo == null ) return;
			graphic_table.ShowTableList( arrInfo );
			tabs[(int)PanelType.Table].Activate();
		}

		// 2.0.4 : 테이블 정보 에러 처리
		void OnTableError(eErrorSymbol pErr) {
			graphic_table.ClearTableList();
			tabs[(int)PanelType.Table].Activate();
		}

		// 기본정보
		void OnPrizeInfo(JToken pToken) {
			TourPrizeInfo info = Global_Data.Function.ToObjectOrDefault<TourPrizeInfo>(pToken);
			if( info == null ) return;
			// 2.0.4 : 지급 여부 추가
			graphic_prize.RebuildTourPrizeList(mJoinInfo.paid, info);
			tabs[(int)PanelType.Prize].Activate();
		}

		void PanelAllReset() {
			foreach( PanelTab temp in tabs ) {
				temp.Deactivate();
			}
		}
		///////////////////////// Button Function
		// 각각 정보 UI
		public void OnClickInfo() {
			PanelAllReset();
			tabs[(int)PanelType.Info].Activate();
		}
		void RequestPayInfo(bool pay) {
			PanelAllReset();
			NetworkClient.HttpMsgQueue( TextRequestRunner.FetchWithCallback( roomIdx, pay, OnPayInfo, null) );
		}
		public void OnClickBlind() {
			PanelAllReset();
			NetworkClient.HttpMsgQueue( TextRequestRunner.FetchTextFlag( roomIdx, mJoinInfo.paid==1?true:false, OnBlindInfo ) );
		}
		public void OnClickRegister() {
			PanelAllReset();
			NetworkClient.HttpMsgQueue( TextRequestRunner.FetchFlagText( roomIdx, mJoinInfo.paid==1?true:false, OnRegisterInfo ) );
		}
		public void OnClickTable() {
			PanelAllReset();
			NetworkClient.HttpMsgQueue( TextRequestRunner.FetchWithError( roomIdx, mJoinInfo.paid==1?true:false, OnTableInfo, OnTableError ) );
		}
		public void OnClickPrize() {
			PanelAllReset();
			NetworkClient.HttpMsgQueue( TextRequestRunner.FetchStringFlag( roomIdx, mJoinInfo.paid==1?true:false, OnPrizeInfo ) );
		}

		/// <summary> 홈버튼 (닫기) </summary>
		public void OnClickClose() {
			this.gameObject.SetActive( false );
		}

		/// <summary>
		/// The branches mirror the button states in OnGetInfo: resume, then re-buy or table join
		/// for joined players, then registration.
		/// </summary>
		public void OnClickRoomInto() {
			// 현재 참줌중인 토너방
			if(mJoinInfo.isjoin>0 && mJoinInfo.statusview == 0) {
				// 바로 넘어가지 않고
				// 넘어가기 전 처리
				if( DateTime.Parse(mJoinInfo.StartTime).Ticks - DateTime.UtcNow.Ticks < TimeSpan.TicksPerMinute * 10 /* 10분 프리타임*/ ) {
					// 연출 설정
					GlobalEventSystem.Instance.Dispatch<DialogOptions>( eEventType.OneButtonT1, new DialogOptions( PopupMessages.eText_Noti3, null, null, null ) );
				} else {
					// 이어하기 ( 텍스트만 보였다가 안보였다 하면서 명확한 의미 전달이 안됨 -> 이어하기로 고정함 )
					GlobalEventSystem.Instance.Dispatch<string, int>( eEventType.SendTourCancleT2, mJoinInfo.Idx, mJoinInfo.paid );
				}
			} else if (mJoinInfo.isjoin > 0) {
				// 이어하기가 아닐땐 리바바이 신청
				// 2.0.6 : 시간제 리바바이인 경우 자동으로 리바바이 신청되기 때문에 리바바이 프로세스와 동일하게 동작함
				if( mJoinInfo.ReEntryJoin == 1 ) {
					// 리바바이 시간제( 0 : 비활성화 / 1 : 활성화 ( 시간제 리바바이 설정 ) 				// 노출 여부 확인하고 리바바이 다시 요청
					GlobalEventSystem.Instance.Dispatch<TournamentRoomInfo>( eEventType.TourLobbyRegsiterPopupT2, mJoinInfo );
				} else {
					// 홀덤 방으로 진입
					// 룸을 다시 만들지 않고 풀방에서 대기를 하고 있을때는 입장 화면을 처리해주면 가능한 형태임.
					RoomConfig createData = new RoomConfig{
						Kind = GameType.Tornament,
						Name = mJoinInfo.Title,
						Port = mJoinInfo.Port,
						BuyIn = buyin
					};
				
					GlobalEventSystem.Instance.Dispatch<RoomConfig>( eEventType.Holdem_JoinT1, createData );
					// 버튼 클릭 한번만 , 참여 한번만 시도
					Hide();
				}
			} else {
				// 예약상태 버튼 처리시 참가인원에 따른 버튼처리를 하는데 서버의 딜레이 타임으로 직접 참가기 사용불가능, 지난시간이 나왔을때 다시 요청하면 가능했음
				// 참가인원 확인
				if( mJoinInfo.usercount >= mJoinInfo.maxuser ) {
					// The capacity check uses the counts from the last info fetch and may lag the
					// server.
					GlobalEventSystem.Instance.Dispatch<DialogOptions>( eEventType.OneButtonT1,
						new DialogOptions( PopupMessages.e_msg_registerfull, null, null, null ));
				} else {
					GlobalEventSystem.Instance.Dispatch<TournamentRoomInfo>( eEventType.TourRegsiterPopupT1, mJoinInfo );
				}
			}
		}

		public override void Hide(UnityAction callback = null) {
			if(!IsOpen) return;
			// The pending refresh is stopped before the base hide, and only when the panel was
			// open.
			if(endTimer!=null) {
				Global_UtilManager.Instance.StopCoroutine(endTimer);
				endTimer = null;
			}
			base.Hide(callback);
		}
	}
}

/*
 * Client-side senders for the Upgrade game. Each public method builds one request body from the
 * message classes, fills it from its arguments or from fixed values, and passes it to
 * SendMsgUnknownStruct with game code WGS_JY_UPGRADE_MSG and the matching message id, returning
 * that call's result. Card values from the UI are converted with Playing's ParseToServer helpers
 * before they are packed.
 */
using System;
using System.Collections.Generic;
using Eldeto.Common;
using Eldeto.Upgrade;

public class GameModule : TemplateGameModule {
    /// <summary>
    /// Shared instance through which callers reach these senders.
    /// </summary>
    public static readonly GameModule Singleton = new GameModule();

    /// <summary>
    /// Sends a fixed rule: base score 1, base time 1, every flag 0 and status rsUnSeted, tagged as
    /// a client-side change.
    /// </summary>
    public bool SendGameRule( ) {
        CUpGrade_MY_SetRule req = new CUpGrade_MY_SetRule();
        req.m_Reason = emRULEReason.rrClient;
        req.m_Rule.m_iBaseScore = 1;
        req.m_Rule.m_iBaseTime = 1;
        req.m_Rule.m_EndPoint = 0;
        req.m_Rule.m_byMatchState = 0;
        req.m_Rule.m_byroomMaster = 0;
        req.m_Rule.RuleStatus = emRULEStatus.rsUnSeted;
        return SendMsgUnknownStruct(req, UpgradeMsgs.WGS_JY_UPGRADE_MSG, UpgradeMsgs.WCUpGrade_MSG_SETRULE);
    }

    public bool SendCallChief(int point, string type, bool isPair = false) {
        // Converted first, so the joker comparisons below run on the server-side point value.
        point = Playing.ParseToServerCardPoint(point);
        emCOLORType color = (emCOLORType)Playing.ParseToServerType(type);
        CUpGrade_MY_CallChief req = new CUpGrade_MY_CallChief();
        req.m_CallChief.m_bIsSaute = 0;
        CARDIndex card = new CARDIndex();
        card.PointIdx = (emCARDPoint)point;
        card.ColorIdx = color;
        req.m_CallChief.m_Card = card;
        // Colour and isPair pick the chief type, so clHeart with isPair true gives cfHeartPair;
        // clInvalid maps only the two joker points, always as pairs, and any other combination
        // stays cfUnkown.
        emCHIEFType chiefType = emCHIEFType.cfUnkown;
        if(color == emCOLORType.clSpade)
            chiefType = isPair ? emCHIEFType.cfSpadePair : emCHIEFType.cfSpadeSingle;
        else if(color == emCOLORType.clHeart)
            chiefType = isPair ? emCHIEFType.cfHeartPair : emCHIEFType.cfHeartSingle;
        else if(color == emCOLORType.clClub)
            chiefType = isPair ? emCHIEFType.cfClubPair : emCHIEFType.cfClubSingle;
        else if(color == emCOLORType.clDiamond)
            chiefType = isPair ? emCHIEFType.cfDiamondPair : emCHIEFType.cfDiamondSingle;
        else if(color == emCOLORType.clInvalid) {
            if(point == (int)emCARDPoint.cpJa)
                chiefType = emCHIEFType.cfJaPair;
            else if(point == (int)emCARDPoint.cpJb)
                chiefType = emCHIEFType.cfJbPair;
        }
        req.m_CallChief.ChiefType = chiefType;
        return SendMsgUnknownStruct(req, UpgradeMsgs.WGS_JY_UPGRADE_MSG, UpgradeMsgs.WCUpGrade_MSG_CALLCHIEF);
    }

    /// <summary>
    /// Turns each chosen card into a one-byte Card; the message setter copies exactly eight of
    /// them, so pokerlist must hold at least eight, and only the first eight are sent.
    /// </summary>
    public bool SendFillCards(List<Poker> pokerlist) {
        Card[] cards = new Card[pokerlist.Count];
        int i = 0;
        foreach(Poker poker in pokerlist) {
            Card card = new Card();
            // Uses ParseToServerPoint here, not the ParseToServerCardPoint of the other senders;
            // the Point setter keeps only the low four bits.
            card.Point = Playing.ParseToServerPoint(poker.Number);
            card.Type = (byte)Playing.ParseToServerType(poker.Type);
            cards[i] = card;
            ++i;
        }

        CUpGrade_MY_UserFillUpCards req = new CUpGrade_MY_UserFillUpCards();
        req.m_ocTableCards = cards;
        // Seat of the local player.
        req.m_byUser = HallLogic.curr_station;
        req.m_bHaveCard = 0;
        req.m_byNewCardTurn = 0;
        req.m_byNewFirstPlayer = 0;
        req.m_byNewMaxPlayer = 0;
        req.m_GameState = emGameStateUG.gsFillUpCard;
        return SendMsgUnknownStruct(req, UpgradeMsgs.WGS_JY_UPGRADE_MSG, UpgradeMsgs.WCUpGrade_MSG_USERFILLUPCARDS);
    }

    /// <summary>
    /// Counts the cards per point row and suit column, then folds each count into two bits of a
    /// BITCards word.
    /// </summary>
    public bool SendPlayCards(List<Poker> pokerlist) {
        byte[,] playedCards = new byte[15,4];
        for(int i = 0; i < 15; ++i) {
            for(int j = 0; j < 4; ++j)
                playedCards[i,j] = 0;
        }
        foreach(Poker poker in pokerlist) {
            int point = Playing.ParseToServerCardPoint(poker.Number);
            int type = Playing.ParseToServerType(poker.Type);
            // Cards with the invalid colour are counted in column 0, which the joker step below
            // reads.
            if(type != (int)emCOLORType.clInvalid)
                playedCards[point, type]++;
            else
                playedCards[point, 0]++;
        }
        BITCards playedCardsReq = new BITCards();
        int playerCardsCount = 0;
        short jokerCardsCount = 0;
        for(emCARDPoint point = emCARDPoint.cp2; point < emCARDPoint.cp6; ++point) {
            for(emCOLORType type = emCOLORType.clSpade; type < emCOLORType.clInvalid; ++type) {
                playerCardsCount = playedCards[(int)point, (int)type];
                // Each point gets eight bits and each suit two, so a count at point value 1 and
                // type value 2 is shifted by 8 + 4 = 12; each slot holds a count from 0 to 3.
                playedCardsReq.dwCards0 += (playerCardsCount << (((int)point << 3) + ((int)type << 1)));
            }
        }
        for(emCARDPoint point = emCARDPoint.cp6; point < emCARDPoint.cp10; ++point) {
            for(emCOLORType type = emCOLORType.clSpade; type < emCOLORType.clInvalid; ++type) {
                playerCardsCount = playedCards[(int)point, (int)type];
                // Subtracting 4 here, and 8 in the next loop, restarts the shift at bit 0 for each
                // int.
                playedCardsReq.dwCards1 += (playerCardsCount << ((((int)point - 4) << 3) + ((int)type << 1)));
            }
        }
        for(emCARDPoint point = emCARDPoint.cp10; (int)point < 12; ++point) {
            for(emCOLORType type = emCOLORType.clSpade; type < emCOLORType.clInvalid; ++type) {
                playerCardsCount = playedCards[(int)point, (int)type];
                playedCardsReq.dwCards2 += (playerCardsCount << ((((int)point - 8) << 3) + ((int)type << 1)));
            }
        }
        // Row 12 fills the low byte of wCards3, two bits per suit.
        for(emCOLORType type = emCOLORType.clSpade; type < emCOLORType.clInvalid; ++type) {
            jokerCardsCount = playedCards[12, (int)type];
            playedCardsReq.wCards3 += (ushort)(jokerCardsCount << ((int)type << 1));
        }
        for(emCARDPoint point = emCARDPoint.cpJa; point <= emCARDPoint.cpJb; ++point) {
            jokerCardsCount = playedCards[(int)point, 0];
            // cpJa lands at bit 8, and each later joker point moves two bits higher, with its
            // count taken from column 0.
            playedCardsReq.wCards3 += (ushort)(jokerCardsCount << (8 + (((int)point - (int)emCARDPoint.cpJa) << 1)));
        }
        CUpGrade_MY_PlayCards req = new CUpGrade_MY_PlayCards();
        req.m_PlayedCards = playedCardsReq;
        return SendMsgUnknownStruct(req, UpgradeMsgs.WGS_JY_UPGRADE_MSG, UpgradeMsgs.WCUpGrade_MSG_PLAYCARDS);
    }

    /// <summary>
    /// Logs the flag, then sends it as the one-byte trust request.
    /// </summary>
    public bool SendSetTrust(byte trust) {
        DebugManager.Log("send trust: " + trust);
        CUpGrade_MY_SetTrust needTrust = new CUpGrade_MY_SetTrust();
        needTrust.m_bIsTrust = trust;
        return SendMsgUnknownStruct(needTrust, UpgradeMsgs.WGS_JY_UPGRADE_MSG, UpgradeMsgs.WCUpGrade_MSG_SETTRUST);
    }
}

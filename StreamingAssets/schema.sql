-- The local database (Yosh): one table per model class, columns named after its properties.
CREATE TABLE ClassicLevel (marbles INTEGER PRIMARY KEY, colors INTEGER, shufflePlace INTEGER, emptyProb REAL, infinitePwrProb REAL, variablePwrProb REAL);
CREATE TABLE TimedLevel (marbles INTEGER PRIMARY KEY, colors INTEGER, shufflePlace INTEGER, emptyProb REAL, infinitePwrProb REAL, variablePwrProb REAL);
CREATE TABLE POPProperties (POPName TEXT PRIMARY KEY, POPId INTEGER, StartInterval INTEGER, Interval INTEGER, ResetOnLaunch INTEGER, CrossPromotions INTEGER, Ads INTEGER, InAppPromotions INTEGER);
CREATE TABLE AdsProviderPriorityQueueElement (Priority INTEGER PRIMARY KEY, Provider TEXT);
CREATE TABLE CrossPromotionProperties (Id INTEGER PRIMARY KEY, Title TEXT, AdVerticalName TEXT, AdHorizontalName TEXT, AdVerticalUrl TEXT, AdHorizontalUrl TEXT, AppId TEXT, AppAddress TEXT);
CREATE TABLE CrossPromotionQueueElement (POPName TEXT, CrossPromotionId INTEGER, LocationInQueue INTEGER);
CREATE TABLE PromotionLog (timestamp INTEGER PRIMARY KEY, pointOfPromotionId INTEGER, pointOfPromotionName TEXT, callForPromotion INTEGER, clientUnique TEXT, promotionType TEXT, promotionIdentifier TEXT, userAction INTEGER);
CREATE TABLE UserLoginLog (timestamp INTEGER, clientUnique TEXT);

-- Levels: a level starts at round `marbles` (the first at 0); more colours, more empty orbs and fewer
-- power orbs as the game goes on. A shuffle orb comes every `shufflePlace` rounds.
INSERT INTO ClassicLevel VALUES (0, 4, 12, 0.04, 0.05, 0.05);
INSERT INTO ClassicLevel VALUES (25, 4, 12, 0.06, 0.04, 0.04);
INSERT INTO ClassicLevel VALUES (50, 5, 14, 0.08, 0.04, 0.03);
INSERT INTO ClassicLevel VALUES (80, 5, 15, 0.10, 0.03, 0.03);
INSERT INTO ClassicLevel VALUES (120, 7, 16, 0.12, 0.02, 0.02);

INSERT INTO TimedLevel VALUES (0, 4, 10, 0.04, 0.06, 0.05);
INSERT INTO TimedLevel VALUES (15, 4, 10, 0.06, 0.05, 0.04);
INSERT INTO TimedLevel VALUES (30, 5, 12, 0.08, 0.04, 0.04);
INSERT INTO TimedLevel VALUES (50, 6, 12, 0.10, 0.03, 0.03);
INSERT INTO TimedLevel VALUES (80, 7, 14, 0.12, 0.02, 0.02);

-- The marker scene's UI: the scene panel, and the robot's panel once the robot stands.
Main = {}
function Main.Init() print('Main.Init: the scene UI starts') end

SceneCtrl = {}
function SceneCtrl.CreateUI() print('SceneCtrl.CreateUI: scan the marker') end
function SceneCtrl.CloseUI() print('SceneCtrl.CloseUI') end

RobotCtrl = {}
function RobotCtrl.CreateUI() print('RobotCtrl.CreateUI: the robot is here') end
function RobotCtrl.CloseUI() print('RobotCtrl.CloseUI: the robot is hidden') end
